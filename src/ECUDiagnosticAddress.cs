/*
 * Models a diagnostic address attached to an ECU. It is a leaf in the element graph, with an
 * address type and an integer address as parameters and one parent list that only ECUs may join.
 * Child queries and child registration always throw, while parent registration updates the ECU
 * list and then calls the base class. Serialization stores the parent list and both parameter
 * values under field-name keys, and the deserialization constructor rebuilds the parameters before
 * copying those values back.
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
  [Serializable()]
  internal class ECUDiagnosticAddress : Element
  {
    #region Member Variables
    private IParameter m_DiagnosticAddressType;
    private IParameter m_DiagnosticAddress;
    #endregion
		
    #region Member Lists
    /// <summary>
    /// Holds the parent ECUs; the capacity of 1 set in the constructor is only a size hint.
    /// </summary>
    private IList<IElement> m_ECU;
    #endregion

    #region Constructors
    public ECUDiagnosticAddress(string id, SendMessage sendMessage) :
      base(id, sendMessage)
    {
      m_Type = EElementType.ECUDiagnosticAddress;
    
      m_ECU = new List<IElement>(1);

      CreateParameters();
    }

    //--------------------------------------------------------------
    //special constructor for deserialization
    public ECUDiagnosticAddress(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      // Follows the same order as in ECU: restore the list, create the parameters so the fields
      // are non-null, then copy each saved value that is present and non-null. Any failure becomes
      // a plain SerializationException.
      try
      {
        m_ECU = (IList<IElement>)info.GetValue("m_ECU", typeof(IList<IElement>));	
      
        CreateParameters();
        
        object parametervalue;
        IFormatProvider provider = CultureInfo.GetCultureInfo("en-US");

        if (m_DeserializedParametes.TryGetValue("m_DiagnosticAddressType", out parametervalue) && parametervalue != null)
        {
          // This unboxing cast throws on a saved value of an unrelated type. With no saved entry,
          // the type keeps its null default.
          m_DiagnosticAddressType.Value = (EDiagnosticAddressType)parametervalue;
        }
        if (m_DeserializedParametes.TryGetValue("m_DiagnosticAddress", out parametervalue) && parametervalue != null)
        {
          // The value is converted to an int with the en-US culture when it is read back.
          m_DiagnosticAddress.Value = Convert.ToInt32(parametervalue, provider);
        }
      }
      catch
      {
        throw new SerializationException();
      }
    }

    /// <summary>
    /// After the base has rebuilt its own links, only the ECU list is re-linked, as parents; this
    /// class has no child lists to add.
    /// </summary>
    public override void RebuildInterconnections(SendMessage sendMessage)
    {
      base.RebuildInterconnections(sendMessage);
      AddListToParents(m_ECU);      
    }
    #endregion

    #region Common stuff 

    /// <summary>
    /// Both parameters start with a null default, unlike ECU's hardware selectors, which start at
    /// Unknown or none.
    /// </summary>
    protected void CreateParameters()
    {
      // create parameters
      m_DiagnosticAddressType = new Parameter("DiagnosticAddressType", typeof(EDiagnosticAddressType), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_DiagnosticAddressType.Id, m_DiagnosticAddressType);

      m_DiagnosticAddress = new Parameter("DiagnosticAddress", typeof(int), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_DiagnosticAddress.Id, m_DiagnosticAddress);
    }
    

    [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_ECU", m_ECU);      
      
      info.AddValue("m_DiagnosticAddressType", m_DiagnosticAddressType.Value);
      info.AddValue("m_DiagnosticAddress", m_DiagnosticAddress.Value);
      base.GetObjectData(info, context);
    }
      
    /// <summary>
    /// Every child type is rejected, so GetChildren always throws and this element never reports
    /// children.
    /// </summary>
    public override IList<IElement> GetChildren(EElementType childType)
    {
      switch (childType)
      {        
        default:
          throw new IncorrectElementTypeException(childType);
      }
    }

    public override IList<IElement> GetParents(EElementType parentType)
    {
      switch (parentType)
      {
        case EElementType.ECU:
          return m_ECU;        
        default:
          throw new IncorrectElementTypeException(parentType);
      }
    }

    /// <summary>
    /// Always throws and never reaches the base, so no child can be attached.
    /// </summary>
    public override void RegisterChild(IElementSuperUser childElement)
    {
      switch (childElement.Type)
      {
        default:
          throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
      }
    }

    public override void UnregisterChild(IElementSuperUser childElement)
    {
      switch (childElement.Type)
      {
        default:
          throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
      }
    }

    /// <summary>
    /// Only an ECU is accepted. Its list is updated before base.RegisterParent, and any other type
    /// throws with nothing changed.
    /// </summary>
    public override void RegisterParent(IElementSuperUser parentElement)
    {
      IElement castedElement = parentElement as IElement;

      switch (parentElement.Type)
      {
        case EElementType.ECU:
          m_ECU.Add(castedElement);
          break;
        default:
          throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
      }
      base.RegisterParent(parentElement);
    }

    /// <summary>
    /// Removing an ECU that is not listed changes nothing; the base is still called.
    /// </summary>
    public override void UnregisterParent(IElementSuperUser parentElement)
    {
      IElement castedElement = parentElement as IElement;

      switch (parentElement.Type)
      {
        case EElementType.ECU:
          m_ECU.Remove(castedElement);
          break;
        default:
          throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
      }
      base.UnregisterParent(parentElement);
    }
    #endregion
  }
}
