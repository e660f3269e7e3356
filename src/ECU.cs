/*
 * Models an ECU node in the element graph. It holds eight parameters: two names, two descriptions,
 * a response address and three hardware type selectors. It also keeps one parent list for clusters
 * and seven child lists keyed by element type. Register and unregister calls update the matching
 * list and then the base class, while the Get calls return the live lists. Binary serialization
 * stores the lists and the parameter values under field-name keys. The deserialization constructor
 * rebuilds fresh parameters and refills them, and RebuildInterconnections re-links the restored
 * lists through the base helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces;
using System.Globalization;



namespace torneTec.FlexRayMM.FlexRayDataModel
{
  /// <summary>
  /// The custom constructor and GetObjectData below define the stored shape together, so a key
  /// written by one has to be read under the same name by the other.
  /// </summary>
  [Serializable()]
  internal class ECU : Element
  {
    #region Member Variables
    /// <summary>
    /// Created as an int parameter with a null default, so it stays null until it is set or
    /// restored.
    /// </summary>
    private IParameter m_ResponseAddress;
    /// <summary>
    /// The three hardware selectors start at Unknown, none and Unknown, and a missing saved entry
    /// leaves those defaults in place.
    /// </summary>
    private IParameter m_BoardType;
    private IParameter m_IOBoardType;
    private IParameter m_CCType;
		
    /// <summary>
    /// These four are protected, unlike the fields above; each is a string parameter with a null
    /// default.
    /// </summary>
    protected IParameter m_LongNameEn;
    protected IParameter m_LongNameDe;
    protected IParameter m_DescriptionEn;
    protected IParameter m_DescriptionDe;
    #endregion
		
    #region Member Lists
    /// <summary>
    /// The only parent list; Cluster is the one parent type this element accepts.
    /// </summary>
    private IList<IElement> m_Cluster;
    /// <summary>
    /// The port lists hold both plain and HIL ports, because RegisterChild files InPort and
    /// HILInPort into the same list, and OutPort and HILOutPort into the other.
    /// </summary>
    private IList<IElement> m_InPort;
    private IList<IElement> m_OutPort;
    private IList<IElement> m_CommunicationController;
    private IList<IElement> m_HILApplicationTask;
    private IList<IElement> m_HILCommunicationTask;
    private IList<IElement> m_HILGroundStateTask;
    private IList<IElement> m_ECUDiagnosticAddress;
    #endregion

    #region Constructors
    public ECU(string id, SendMessage sendMessage) :
      base(id, sendMessage)
    {
      m_Type = EElementType.ECU;
    
      
      // Capacity 1 is only an initial size hint; Add still grows these lists past one entry.
      m_Cluster = new List<IElement>(1);
      m_HILGroundStateTask = new List<IElement>(1);
      m_ECUDiagnosticAddress = new List<IElement>(1);
      
      m_InPort = new List<IElement>();
      m_OutPort = new List<IElement>();
      m_HILApplicationTask = new List<IElement>();
      m_HILCommunicationTask = new List<IElement>();
      m_CommunicationController = new List<IElement>();

      // The deserialization constructor calls this too, so both construction paths build the same
      // eight parameters.
      CreateParameters();
    }

    //--------------------------------------------------------------
    //special constructor for deserialization
    public ECU(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      // Restores the eight lists under the keys GetObjectData writes, then builds new parameters
      // and copies the saved values into them. Any exception in here, such as a missing key or a
      // failed cast, is rethrown as a plain SerializationException with no inner exception.
      try
      {
        m_Cluster = (IList<IElement>)info.GetValue("m_Cluster", typeof(IList<IElement>));
        m_HILGroundStateTask = (IList<IElement>)info.GetValue("m_HILGroundStateTask", typeof(IList<IElement>));
        m_ECUDiagnosticAddress = (IList<IElement>)info.GetValue("m_ECUDiagnosticAddress", typeof(IList<IElement>));
        m_InPort = (IList<IElement>)info.GetValue("m_InPort", typeof(IList<IElement>));
        m_OutPort = (IList<IElement>)info.GetValue("m_OutPort", typeof(IList<IElement>));
        m_HILApplicationTask = (IList<IElement>)info.GetValue("m_HILApplicationTask", typeof(IList<IElement>));
        m_HILCommunicationTask = (IList<IElement>)info.GetValue("m_HILCommunicationTask", typeof(IList<IElement>));
        m_CommunicationController = (IList<IElement>)info.GetValue("m_CommunicationController", typeof(IList<IElement>));

        // This has to come after the list restores and before the value copies below: the
        // parameter fields are null until this call, so setting .Value any earlier would throw.
        CreateParameters();        
                
        object parametervalue;
        // A fixed culture makes number parsing independent of the machine's locale; for example, a
        // saved string "42" becomes 42 for ResponseAddress on any machine.
        IFormatProvider provider = CultureInfo.GetCultureInfo("en-US");

        // A value is applied only when its key was saved and is non-null. A missing or null entry
        // keeps the default from CreateParameters, so BoardType, for example, stays Unknown.
        if (m_DeserializedParametes.TryGetValue("m_LongNameEn", out parametervalue) && parametervalue != null)
        {
          m_LongNameEn.Value = Convert.ToString(parametervalue, provider);
        }
        if (m_DeserializedParametes.TryGetValue("m_LongNameDe", out parametervalue) && parametervalue != null)
        {
          m_LongNameDe.Value = Convert.ToString(parametervalue, provider);
        }
        if (m_DeserializedParametes.TryGetValue("m_DescriptionEn", out parametervalue) && parametervalue != null)
        {
          m_DescriptionEn.Value = Convert.ToString(parametervalue, provider);
        }
        if (m_DeserializedParametes.TryGetValue("m_DescriptionDe", out parametervalue) && parametervalue != null)
        {
          m_DescriptionDe.Value = Convert.ToString(parametervalue, provider);
        }
        if (m_DeserializedParametes.TryGetValue("m_ResponseAddress", out parametervalue) && parametervalue != null)
        {
          // A saved boxed int passes through unchanged, while a numeric string is parsed with the
          // en-US provider.
          m_ResponseAddress.Value = Convert.ToInt32(parametervalue, provider);
        }
        if (m_DeserializedParametes.TryGetValue("m_BoardType", out parametervalue) && parametervalue != null)
        {
          // The direct cast unboxes, so a saved value of an unrelated type, such as a string,
          // throws here and surfaces as SerializationException.
          m_BoardType.Value = (ESupportedBoardType)parametervalue;
        }
        if (m_DeserializedParametes.TryGetValue("m_IOBoardType", out parametervalue) && parametervalue != null)
        {
          m_IOBoardType.Value = (ESupportedIOBoardType)parametervalue;
        }
        if (m_DeserializedParametes.TryGetValue("m_CCType", out parametervalue) && parametervalue != null)
        {
          m_CCType.Value = (ESupportedCCType)parametervalue;
        }
      }
      catch
      {
        throw new SerializationException();
      }
    }

    /// <summary>
    /// Lets the base re-link itself first. It then passes the Cluster list to AddListToParents and
    /// each of the seven child lists to AddListToChildren, matching the split used by GetParents
    /// and GetChildren.
    /// </summary>
    public override void RebuildInterconnections(SendMessage sendMessage)
    {
      base.RebuildInterconnections(sendMessage);

      AddListToParents(m_Cluster);
      AddListToChildren(m_HILGroundStateTask);
      AddListToChildren(m_ECUDiagnosticAddress);
      AddListToChildren(m_InPort);
      AddListToChildren(m_OutPort);
      AddListToChildren(m_HILApplicationTask);
      AddListToChildren(m_HILCommunicationTask);
      AddListToChildren(m_CommunicationController);
    }
    #endregion

    #region Common stuff 

    /// <summary>
    /// Registers each new parameter in m_ParametersCollection under the parameter's own Id.
    /// Serialization uses separate keys such as "m_LongNameEn", not these names.
    /// </summary>
    protected void CreateParameters()
    {
      // create parameters
      m_LongNameEn = new Parameter("LongNameEn", typeof(string), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_LongNameEn.Id, m_LongNameEn);

      m_LongNameDe = new Parameter("LongNameDe", typeof(string), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_LongNameDe.Id, m_LongNameDe);

      m_DescriptionEn = new Parameter("DescriptionEn", typeof(string), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_DescriptionEn.Id, m_DescriptionEn);

      m_DescriptionDe = new Parameter("DescriptionDe", typeof(string), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_DescriptionDe.Id, m_DescriptionDe);

      m_ResponseAddress = new Parameter("ResponseAddress", typeof(int), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_ResponseAddress.Id, m_ResponseAddress);

      m_BoardType = new Parameter("BoardType", typeof(ESupportedBoardType), ESupportedBoardType.Unknown, false, m_SendMessage);
      m_ParametersCollection.Add(m_BoardType.Id, m_BoardType);

      m_IOBoardType = new Parameter("IOBoardType", typeof(ESupportedIOBoardType), ESupportedIOBoardType.none, false, m_SendMessage);
      m_ParametersCollection.Add(m_IOBoardType.Id, m_IOBoardType);

      m_CCType = new Parameter("CCType", typeof(ESupportedCCType), ESupportedCCType.Unknown, false, m_SendMessage);
      m_ParametersCollection.Add(m_CCType.Id, m_CCType);
    }
    

    /// <summary>
    /// Lists are stored as objects, but parameters are stored only as their current Value; the
    /// reading constructor recreates the Parameter objects itself. Base data is added last.
    /// </summary>
    [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_Cluster", m_Cluster);
      info.AddValue("m_HILGroundStateTask", m_HILGroundStateTask);
      info.AddValue("m_ECUDiagnosticAddress", m_ECUDiagnosticAddress);
      info.AddValue("m_InPort", m_InPort);
      info.AddValue("m_OutPort", m_OutPort);
      info.AddValue("m_HILApplicationTask", m_HILApplicationTask);
      info.AddValue("m_HILCommunicationTask", m_HILCommunicationTask);
      info.AddValue("m_CommunicationController", m_CommunicationController);

      info.AddValue("m_LongNameEn", m_LongNameEn.Value);
      info.AddValue("m_LongNameDe", m_LongNameDe.Value);
      info.AddValue("m_DescriptionEn", m_DescriptionEn.Value);
      info.AddValue("m_DescriptionDe", m_DescriptionDe.Value);
      info.AddValue("m_ResponseAddress", m_ResponseAddress.Value);
      info.AddValue("m_BoardType", m_BoardType.Value);
      info.AddValue("m_IOBoardType", m_IOBoardType.Value);
      info.AddValue("m_CCType", m_CCType.Value);
      base.GetObjectData(info, context);
    }
      
    /// <summary>
    /// Returns the field itself rather than a copy, so a caller that edits the result changes this
    /// ECU's links without going through RegisterChild. Any unlisted type, including Cluster,
    /// throws.
    /// </summary>
    public override IList<IElement> GetChildren(EElementType childType)
    {
      switch (childType)
      {
        case EElementType.InPort:
          return m_InPort;
        case EElementType.OutPort:
          return m_OutPort;
        // HIL ports share their lists with plain ports. A request for HILInPort returns all
        // in-ports, including the plain ones.
        case EElementType.HILInPort:
          return m_InPort;
        case EElementType.HILOutPort:
          return m_OutPort;
        case EElementType.CommunicationController:
          return m_CommunicationController;
        case EElementType.HILApplicationTask:
          return m_HILApplicationTask;
        case EElementType.HILCommunicationTask:
          return m_HILCommunicationTask;
        case EElementType.HILGroundStateTask:
          return m_HILGroundStateTask;
        case EElementType.ECUDiagnosticAddress:
          return m_ECUDiagnosticAddress;
        default:
          throw new IncorrectElementTypeException(childType);
      }
    }

    /// <summary>
    /// Cluster is the only parent kind; asking for any other type, even a child type such as
    /// InPort, throws.
    /// </summary>
    public override IList<IElement> GetParents(EElementType parentType)
    {
      switch (parentType)
      {
        case EElementType.Cluster:
          return m_Cluster;        
        default:
          throw new IncorrectElementTypeException(parentType);
      }
    }

    /// <summary>
    /// The own list is updated first and the base call comes last. An unsupported type throws
    /// before either step, so a rejected child leaves this ECU unchanged. Nothing here checks
    /// whether the element is already listed, so registering it twice stores it twice.
    /// </summary>
    public override void RegisterChild(IElementSuperUser childElement)
    {
      IElement castedElement = childElement as IElement;

      switch (childElement.Type)
      {
        case EElementType.InPort:
          m_InPort.Add(castedElement);
          break;
        case EElementType.OutPort:
          m_OutPort.Add(castedElement);
          break;
        // Because HIL ports share the plain-port list, GetChildren(InPort) also returns HIL
        // in-ports.
        case EElementType.HILInPort:
          m_InPort.Add(castedElement);
          break;
        case EElementType.HILOutPort:
          m_OutPort.Add(castedElement);
          break;
        case EElementType.CommunicationController:
          m_CommunicationController.Add(castedElement);
          break;
        case EElementType.HILApplicationTask:
          m_HILApplicationTask.Add(castedElement);
          break;
        case EElementType.HILCommunicationTask:
          m_HILCommunicationTask.Add(castedElement);
          break;
        case EElementType.HILGroundStateTask:
          m_HILGroundStateTask.Add(castedElement);
          break;
        case EElementType.ECUDiagnosticAddress:
          m_ECUDiagnosticAddress.Add(castedElement);
          break;
        default:
          throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
      }
      base.RegisterChild(childElement);
    }

    /// <summary>
    /// Uses the same type-to-list mapping as RegisterChild. Removing an element that is not listed
    /// changes nothing and raises no error, and only the first copy of a duplicate is removed.
    /// </summary>
    public override void UnregisterChild(IElementSuperUser childElement)
    {
      IElement castedElement = childElement as IElement;

      switch (childElement.Type)
      {
        case EElementType.InPort:
          m_InPort.Remove(castedElement);
          break;
        case EElementType.OutPort:
          m_OutPort.Remove(castedElement);
          break;
        case EElementType.HILInPort:
          m_InPort.Remove(castedElement);
          break;
        case EElementType.HILOutPort:
          m_OutPort.Remove(castedElement);
          break;
        case EElementType.CommunicationController:
          m_CommunicationController.Remove(castedElement);
          break;
        case EElementType.HILApplicationTask:
          m_HILApplicationTask.Remove(castedElement);
          break;
        case EElementType.HILCommunicationTask:
          m_HILCommunicationTask.Remove(castedElement);
          break;
        case EElementType.HILGroundStateTask:
          m_HILGroundStateTask.Remove(castedElement);
          break;
        case EElementType.ECUDiagnosticAddress:
          m_ECUDiagnosticAddress.Remove(castedElement);
          break;
        default:
          throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
      }

      base.UnregisterChild(childElement);
    }

    /// <summary>
    /// Follows the same order as RegisterChild: the Cluster list is updated before
    /// base.RegisterParent, and any other parent type throws before anything changes.
    /// </summary>
    public override void RegisterParent(IElementSuperUser parentElement)
    {
      IElement castedElement = parentElement as IElement;

      switch (parentElement.Type)
      {
        case EElementType.Cluster:
          m_Cluster.Add(castedElement);
          break;
        default:
          throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
      }
      base.RegisterParent(parentElement);
    }

    /// <summary>
    /// Removing a cluster that was never registered leaves the list as it was before the base call
    /// runs.
    /// </summary>
    public override void UnregisterParent(IElementSuperUser parentElement)
    {
      IElement castedElement = parentElement as IElement;

      switch (parentElement.Type)
      {
        case EElementType.Cluster:
          m_Cluster.Remove(castedElement);
          break;
        default:
          throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
      }
      base.UnregisterParent(parentElement);
    }
    #endregion
  }
}
