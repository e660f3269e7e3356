using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
   /// <summary>
   /// Description of HILSignalInstance.
   /// </summary>
   [Serializable]
   internal class HILSignalInstance : Element
   {
      #region private members

      private IParameter m_ECUSignalInstanceId;
      private IParameter m_ECUSignalInstanceRef;
      private IParameter m_IsUsedForCRCCalculation;

      private IList<IElement> m_HILInPort;
      private IList<IElement> m_HILOutPort;
      private IList<IElement> m_HILFrame;
      private IList<IElement> m_HILSignal;

      #endregion private members

      #region constructors

      /// <summary>
      /// Default constructor.
      /// </summary>
      public HILSignalInstance(string id, SendMessage sendMessage)
         : base(id, sendMessage)
      {
         m_Type = EElementType.HILSignalInstance;
         // Each parent list starts with room for one entry; that sizes the list but does not limit
         // how many parents it can hold.
         m_HILInPort = new List<IElement>(1);
         m_HILOutPort = new List<IElement>(1);
         m_HILFrame = new List<IElement>(1);
         m_HILSignal = new List<IElement>(1);

         CreateParameters();
      }

      /// <summary>
      /// Constructor for deserialisation.
      /// </summary>
      public HILSignalInstance(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
         try
         {
            // All four parent lists must be present in the stream; a missing key makes GetValue
            // throw, and that becomes a SerializationException.
            m_HILInPort = (IList<IElement>)info.GetValue("m_HILInPort", typeof(IList<IElement>));
            m_HILOutPort = (IList<IElement>)info.GetValue("m_HILOutPort", typeof(IList<IElement>));
            m_HILFrame = (IList<IElement>)info.GetValue("m_HILFrame", typeof(IList<IElement>));
            m_HILSignal = (IList<IElement>)info.GetValue("m_HILSignal", typeof(IList<IElement>));
            CreateParameters();
            object value;
            // The fixed culture keeps the string and boolean conversions the same on every
            // machine.
            System.IFormatProvider culture = CultureInfo.GetCultureInfo("en-US");
            // The parameters in the parameter collection must be recreated and will be if they already exist.
            if (m_DeserializedParametes.TryGetValue("m_ECUSignalInstanceId", out value))
            {
               if (value != null)
               {
                  m_ECUSignalInstanceId.Value = (String)Convert.ToString(value, culture);
               }
            }
            if (m_DeserializedParametes.TryGetValue("m_IsUsedForCRCCalculation", out value))
            {
               if (value != null)
               {
                  // If no value was stored, IsUsedForCRCCalculation stays at its default of null;
                  // it does not become false.
                  m_IsUsedForCRCCalculation.Value = (Boolean)Convert.ToBoolean(value, culture);
               }
            }
         }
         catch
         {
            // Any restore failure is turned into a bare SerializationException.
            throw new SerializationException();
         }
      }

      #endregion constructors

      #region methods

      #region IElementSuperUser members

      /// <summary>
      /// See <see cref="torneTec.FlexRayMM.FlexRayDataModel.Element"/>.
      /// </summary>
      public override void RebuildInterconnections(SendMessage sendMessage)
      {
         // An instance has no children, so only its parent links need to be registered again after
         // a restore.
         base.RebuildInterconnections(sendMessage);
         // Now the child and parent relations must be rebuilt.
         AddListToParents(m_HILInPort);
         AddListToParents(m_HILOutPort);
         AddListToParents(m_HILFrame);
         AddListToParents(m_HILSignal);
      }

      #endregion IElementSuperUser members

      /// <summary>
      /// Creates the parameters of Element.
      /// </summary>
      protected void CreateParameters()
      {
         // Create the parameters in the parameter collection.
         m_ECUSignalInstanceId = new Parameter("ECUSignalInstanceId", typeof(String), "", false, m_SendMessage);
         // The parameters are built here directly rather than through CreateParameter; a second
         // call would add the same Id again, and Add on a dictionary throws when the key already
         // exists.
         m_ParametersCollection.Add(m_ECUSignalInstanceId.Id, m_ECUSignalInstanceId);
         m_ECUSignalInstanceRef = new Parameter("ECUSignalInstanceRef", typeof(IElement), null, false, m_SendMessage);
         m_ParametersCollection.Add(m_ECUSignalInstanceRef.Id, m_ECUSignalInstanceRef);
         // This Boolean parameter starts as null and not configurable, so callers must allow for a
         // null value until one is set.
         m_IsUsedForCRCCalculation = new Parameter("IsUsedForCRCCalculation", typeof(Boolean), null, false, m_SendMessage);
         m_ParametersCollection.Add(m_IsUsedForCRCCalculation.Id, m_IsUsedForCRCCalculation);
      }

      [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
      public override void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         info.AddValue("m_HILInPort", m_HILInPort);
         info.AddValue("m_HILOutPort", m_HILOutPort);
         info.AddValue("m_HILFrame", m_HILFrame);
         info.AddValue("m_HILSignal", m_HILSignal);
         // The Ref parameter and all Configurable flags are left out, so after a restore they are
         // back to the values set in CreateParameters.
         info.AddValue("m_ECUSignalInstanceId", m_ECUSignalInstanceId.Value);
         info.AddValue("m_IsUsedForCRCCalculation", m_IsUsedForCRCCalculation.Value);
         base.GetObjectData(info, context);
      }

      #region interface for parent control

      /// <summary>
      /// See <see cref="torneTec.FlexRayMM.FlexRayDataModel.Element"/>.
      /// </summary>
      public override IList<IElement> GetChildren(EElementType childType)
      {
         // This signal cannot be send to this element, because this element has no children with this type.
         throw new IncorrectElementTypeException(childType);
      }

      /// <summary>
      /// See <see cref="torneTec.FlexRayMM.FlexRayDataModel.Element"/>.
      /// </summary>
      public override IList<IElement> GetParents(EElementType parentType)
      {
         IList<IElement> parents;
         switch (parentType)
         {
            case EElementType.HILSignal:
               // If the parameter parent exists in the model, then this paramter is saved in this list.
               parents = m_HILSignal;
               break;
            case EElementType.HILInPort:
               // If the parameter parent exists in the model, then this paramter is saved in this list.
               parents = m_HILInPort;
               break;
            case EElementType.HILOutPort:
               // If the parameter parent exists in the model, then this paramter is saved in this list.
               parents = m_HILOutPort;
               break;
            case EElementType.HILFrame:
               // If the parameter parent exists in the model, then this paramter is saved in this list.
               parents = m_HILFrame;
               break;
            default:
               // This signal cannot be send to this element, because this element has no parents with this type.
               throw new IncorrectElementTypeException(parentType);
         }
         return parents;
      }

      /// <summary>
      /// See <see cref="torneTec.FlexRayMM.FlexRayDataModel.Element"/>.
      /// </summary>
      public override void RegisterChild(IElementSuperUser childElement)
      {
         // This signal cannot be send to this element, because this element has no children with this type.
         throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
      }

      /// <summary>
      /// See <see cref="torneTec.FlexRayMM.FlexRayDataModel.Element"/>.
      /// </summary>
      public override void UnregisterChild(IElementSuperUser childElement)
      {
         // The base is called with no type check, unlike RegisterChild, which always throws
         // because an instance accepts no children.
         base.UnregisterChild(childElement);
      }

      /// <summary>
      /// See <see cref="torneTec.FlexRayMM.FlexRayDataModel.Element"/>.
      /// </summary>
      public override void RegisterParent(IElementSuperUser parentElement)
      {
         // A single instance may have parents of four types, HILSignal, HILInPort, HILOutPort and
         // HILFrame, and each type is kept in its own list.
         IElement element = parentElement as IElement;
         switch (parentElement.Type)
         {
            case EElementType.HILSignal:
               m_HILSignal.Add(element);
               break;
            case EElementType.HILInPort:
               m_HILInPort.Add(element);
               break;
            case EElementType.HILOutPort:
               m_HILOutPort.Add(element);
               break;
            case EElementType.HILFrame:
               m_HILFrame.Add(element);
               break;
            default:
               throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
         }
         // The base runs only for the four accepted parent types; any other type throws before it
         // is reached.
         base.RegisterParent(parentElement);
      }

      /// <summary>
      /// See <see cref="torneTec.FlexRayMM.FlexRayDataModel.Element"/>.
      /// </summary>
      public override void UnregisterParent(IElementSuperUser parentElement)
      {
         IElement element = parentElement as IElement;
         switch (parentElement.Type)
         {
            case EElementType.HILSignal:
               m_HILSignal.Remove(element);
               break;
            case EElementType.HILInPort:
               // Removing a parent that is not listed does nothing, and no error is raised.
               m_HILInPort.Remove(element);
               break;
            case EElementType.HILOutPort:
               m_HILOutPort.Remove(element);
               break;
            case EElementType.HILFrame:
               m_HILFrame.Remove(element);
               break;
            default:
               throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
         }
         base.UnregisterParent(parentElement);
      }

      #endregion interface for parent control

      #endregion methods
   }
}
