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
   /// Description of HILSignal.
   /// </summary>
   [Serializable]
   internal class HILSignal : Element
   {
      #region private members

      private IParameter m_ECUSignalId;
      private IParameter m_ECUSignalRef;
      private IParameter m_ValidityPort;
      private IParameter m_IsPortDataTypeSensitive;
      private IParameter m_CodedDefaultValue;
      private IParameter m_CodedInitialValue;
      private IParameter m_PhysicalDefaultValue;
      private IParameter m_PhysicalInitialValue;
      private IParameter m_DefaultSLDataType;

      private IList<IElement> m_HILSignalInstance;
      private IList<IElement> m_Root;

      #endregion private members

      #region constructors

      /// <summary>
      /// Default constructor.
      /// </summary>
      public HILSignal(string id, SendMessage sendMessage)
         : base(id, sendMessage)
      {
         m_Type = EElementType.HILSignal;
         m_Root = new List<IElement>(1);
         m_HILSignalInstance = new List<IElement>();

         // Parameters are created only after the type and link lists are set; every parameter
         // exists before any caller can read it.
         CreateParameters();
      }

      /// <summary>
      /// Constructor for deserialisation.
      /// </summary>
      public HILSignal(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
         try
         {
            // Link lists are restored as stored, but the parent and child back-links are only
            // rebuilt later by RebuildInterconnections, not here.
            m_Root = (IList<IElement>)info.GetValue("m_Root", typeof(IList<IElement>));
            m_HILSignalInstance = (IList<IElement>)info.GetValue("m_HILSignalInstance", typeof(IList<IElement>));
            // CreateParameters fills every parameter with its default first, so a key missing from
            // the stream leaves that default in place rather than a null parameter.
            CreateParameters();
            object value;
            // A fixed culture makes a string such as "True" or "0" convert the same way whatever
            // culture the machine running the restore uses.
            System.IFormatProvider culture = CultureInfo.GetCultureInfo("en-US");
            // The parameters in the parameter collection must be recreated and will be if they already exist.
            if (m_DeserializedParametes.TryGetValue("m_ECUSignalId", out value))
            {
               if (value != null)
               {
                  m_ECUSignalId.Value = (String)Convert.ToString(value, culture);
               }
            }
            if (m_DeserializedParametes.TryGetValue("m_ValidityPort", out value))
            {
               if (value != null)
               {
                  m_ValidityPort.Value = (Boolean)Convert.ToBoolean(value, culture);
               }
            }
            // The "RW" keys hold the Configurable flag and are restored on their own, apart from
            // the value, so an old stream that lacks them keeps the flag from CreateParameters.
            if (m_DeserializedParametes.TryGetValue("m_ValidityPortRW", out value))
            {
               if (value != null)
               {
                  m_ValidityPort.Configurable = Convert.ToBoolean(value, culture);
               }
            }
            if (m_DeserializedParametes.TryGetValue("m_IsPortDataTypeSensitive", out value))
            {
               if (value != null)
               {
                  m_IsPortDataTypeSensitive.Value = (Boolean)Convert.ToBoolean(value, culture);
               }
            }
            if (m_DeserializedParametes.TryGetValue("m_IsPortDataTypeSensitiveRW", out value))
            {
               if (value != null)
               {
                  m_IsPortDataTypeSensitive.Configurable = Convert.ToBoolean(value, culture);
               }
            }
            if (m_DeserializedParametes.TryGetValue("m_CodedDefaultValue", out value))
            {
               if (value != null)
               {
                  // The coded and physical values are assigned without conversion, so they keep
                  // the runtime type they were saved with.
                  m_CodedDefaultValue.Value = value;
               }
            }
            if (m_DeserializedParametes.TryGetValue("m_CodedDefaultValueRW", out value))
            {
               if (value != null)
               {
                  m_CodedDefaultValue.Configurable = Convert.ToBoolean(value, culture);
               }
            }
            if (m_DeserializedParametes.TryGetValue("m_CodedInitialValue", out value))
            {
               if (value != null)
               {
                  m_CodedInitialValue.Value = value;
               }
            }
            if (m_DeserializedParametes.TryGetValue("m_CodedInitialValueRW", out value))
            {
               if (value != null)
               {
                  m_CodedInitialValue.Configurable = Convert.ToBoolean(value, culture);
               }
            }
            if (m_DeserializedParametes.TryGetValue("m_PhysicalDefaultValue", out value))
            {
               if (value != null)
               {
                  m_PhysicalDefaultValue.Value = value;
               }
            }
            if (m_DeserializedParametes.TryGetValue("m_PhysicalDefaultValueRW", out value))
            {
               if (value != null)
               {
                  m_PhysicalDefaultValue.Configurable = Convert.ToBoolean(value, culture);
               }
            }
            if (m_DeserializedParametes.TryGetValue("m_PhysicalInitialValue", out value))
            {
               if (value != null)
               {
                  m_PhysicalInitialValue.Value = value;
               }
            }
            if (m_DeserializedParametes.TryGetValue("m_PhysicalInitialValueRW", out value))
            {
               if (value != null)
               {
                  m_PhysicalInitialValue.Configurable = Convert.ToBoolean(value, culture);
               }
            }
            if (m_DeserializedParametes.TryGetValue("m_DefaultSLDataType", out value))
            {
               if (value != null)
               {
                  // This is a direct cast, not a Convert call, so a stored value that is not the
                  // enum type throws and becomes a SerializationException.
                  m_DefaultSLDataType.Value = (EDataTypeTypes)value;
               }
            }
            if (m_DeserializedParametes.TryGetValue("m_DefaultSLDataTypeRW", out value))
            {
               if (value != null)
               {
                  m_DefaultSLDataType.Configurable = Convert.ToBoolean(value, culture);
               }
            }
         }
         catch
         {
            // Any failure while restoring, including a bad cast or conversion, comes out as a bare
            // SerializationException and the first cause is lost.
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
         // The base rebuild runs first; the lists below are then used to register this element
         // again with each element it links to.
         base.RebuildInterconnections(sendMessage);
         // Now the child and parent relations must be rebuilt.
         AddListToParents(m_Root);
         // For each known child element of another element the parent element must be added to the parent list of the child.
         AddListToChildren(m_HILSignalInstance);
      }

      #endregion IElementSuperUser members

      /// <summary>
      /// Creates the parameters of Element.
      /// </summary>
      protected void CreateParameters()
      {
         // Create the parameters in the parameter collection.
         CreateParameter(out m_ECUSignalId, "ECUSignalId", typeof(String), "", false);
         // Only the ECUSignalId value is written by GetObjectData; ECUSignalRef is not, so after a
         // restore it is back to its default of null.
         CreateParameter(out m_ECUSignalRef, "ECUSignalRef", typeof(IElement), null, false);
         // The final argument is the starting Configurable flag: ValidityPort,
         // IsPortDataTypeSensitive and the four UInt64 values begin configurable, and the Id, the
         // Ref and the data type do not.
         CreateParameter(out m_ValidityPort, "ValidityPort", typeof(Boolean), false, true);
         CreateParameter(out m_IsPortDataTypeSensitive, "IsPortDataTypeSensitive", typeof(Boolean), false, true);
         // The default must be a ulong, as in (ulong)0, to match the declared type UInt64; a plain
         // 0 would be boxed as an Int32.
         CreateParameter(out m_CodedDefaultValue, "CodedDefaultValue", typeof(UInt64), (ulong)0, true);
         CreateParameter(out m_CodedInitialValue, "CodedInitialValue", typeof(UInt64), (ulong)0, true);
         CreateParameter(out m_PhysicalDefaultValue, "PhysicalDefaultValue", typeof(UInt64), (ulong)0, true);
         CreateParameter(out m_PhysicalInitialValue, "PhysicalInitialValue", typeof(UInt64), (ulong)0, true);
         CreateParameter(out m_DefaultSLDataType, "DefaultSLDataType", typeof(EDataTypeTypes), EDataTypeTypes.unknown, false);
      }

      [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
      public override void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         // Every key written here must match a key read in the restore constructor; if a name is
         // changed on only one side, that value silently falls back to its default.
         info.AddValue("m_Root", m_Root);
         info.AddValue("m_HILSignalInstance", m_HILSignalInstance);
         info.AddValue("m_ECUSignalId", m_ECUSignalId.Value);
         info.AddValue("m_ValidityPort", m_ValidityPort.Value);
         info.AddValue("m_ValidityPortRW", m_ValidityPort.Configurable);
         info.AddValue("m_IsPortDataTypeSensitive", m_IsPortDataTypeSensitive.Value);
         info.AddValue("m_IsPortDataTypeSensitiveRW", m_IsPortDataTypeSensitive.Configurable);
         info.AddValue("m_CodedDefaultValue", m_CodedDefaultValue.Value);
         info.AddValue("m_CodedDefaultValueRW", m_CodedDefaultValue.Configurable);
         info.AddValue("m_CodedInitialValue", m_CodedInitialValue.Value);
         info.AddValue("m_CodedInitialValueRW", m_CodedInitialValue.Configurable);
         info.AddValue("m_PhysicalDefaultValue", m_PhysicalDefaultValue.Value);
         info.AddValue("m_PhysicalDefaultValueRW", m_PhysicalDefaultValue.Configurable);
         info.AddValue("m_PhysicalInitialValue", m_PhysicalInitialValue.Value);
         info.AddValue("m_PhysicalInitialValueRW", m_PhysicalInitialValue.Configurable);
         info.AddValue("m_DefaultSLDataType", m_DefaultSLDataType.Value);
         info.AddValue("m_DefaultSLDataTypeRW", m_DefaultSLDataType.Configurable);
         // The base data is added last, after this class's keys, so the keys used here must not
         // clash with the base class's keys.
         base.GetObjectData(info, context);
      }

      #region interface for parent control

      /// <summary>
      /// See <see cref="torneTec.FlexRayMM.FlexRayDataModel.Element"/>.
      /// </summary>
      public override IList<IElement> GetChildren(EElementType childType)
      {
         IList<IElement> children;
         switch (childType)
         {
            // HILSignalInstance is the only child type this element accepts; any other type
            // throws, so a caller cannot get back an empty list for an unsupported type.
            case EElementType.HILSignalInstance:
               // If the children with the requested type are listed by this element, then send the list of children back.
               children = m_HILSignalInstance;
               break;
            default:
               // This signal cannot be send to this element, because this element has no children with this type.
               throw new IncorrectElementTypeException(childType);
         }
         return children;
      }

      /// <summary>
      /// See <see cref="torneTec.FlexRayMM.FlexRayDataModel.Element"/>.
      /// </summary>
      public override IList<IElement> GetParents(EElementType parentType)
      {
         IList<IElement> parents;
         switch (parentType)
         {
            // Root is the only parent type allowed; the list starts with room for one entry, but
            // nothing here stops more Roots being added.
            case EElementType.Root:
               // If the parameter parent exists in the model, then this paramter is saved in this list.
               parents = m_Root;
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
         // A child that is not an IElement becomes null through the as-cast, and that null is then
         // added to the list.
         IElement element = childElement as IElement;
         switch (childElement.Type)
         {
            case EElementType.HILSignalInstance:
               // If the children with the requested type are listed by this element, then add the child element to be listed as a child of this element.
               m_HILSignalInstance.Add(element);
               break;
            default:
               // This signal cannot be send to this element, because this element has no children with this type.
               throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
         }
         // The base is called only when the type is accepted, because the throw above leaves the
         // method first.
         base.RegisterChild(childElement);
      }

      /// <summary>
      /// See <see cref="torneTec.FlexRayMM.FlexRayDataModel.Element"/>.
      /// </summary>
      public override void UnregisterChild(IElementSuperUser childElement)
      {
         IElement element = childElement as IElement;
         switch (childElement.Type)
         {
            case EElementType.HILSignalInstance:
               // If the children with the requested type are listed by this element, then remove the child element to be listed as a child of this element.
               m_HILSignalInstance.Remove(element);
               break;
            default:
               // This signal cannot be send to this element, because this element has no children with this type.
               throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
         }
         base.UnregisterChild(childElement);
      }

      /// <summary>
      /// See <see cref="torneTec.FlexRayMM.FlexRayDataModel.Element"/>.
      /// </summary>
      public override void RegisterParent(IElementSuperUser parentElement)
      {
         IElement element = parentElement as IElement;
         switch (parentElement.Type)
         {
            case EElementType.Root:
               // The caller must also register this element as a child of the Root; this method
               // records only this side of the link.
               m_Root.Add(element);
               break;
            default:
               throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
         }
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
            case EElementType.Root:
               // Removing a parent that is not in the list does nothing, as List.Remove returns
               // false and nothing checks that result.
               m_Root.Remove(element);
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
