/*
 * Models a frame element in a typed element graph. It keeps a fixed set of typed configuration
 * parameters and lists of linked elements: five parent kinds and one child kind. The main
 * constructor builds empty link lists and default parameters. The serialization constructor reads
 * the link lists from the stream, rebuilds the default parameters, then overwrites each with any
 * non-null value stored under its key. GetObjectData writes those same keys, plus "RW" keys
 * holding the Configurable flag for fifteen of the parameters. The Register and Unregister
 * overrides keep the lists in step with the graph before deferring to Element, and GetParents and
 * GetChildren hand out the lists themselves.
 */
namespace torneTec.FlexRayMM.FlexRayDataModel
{
    // namespaces
    using System;
    using System.Collections.Generic;
    using System.Security.Permissions;

    using System.Runtime.Serialization;

    using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
    using MessageManager = torneTec.FlexRayMM.MessageManager.Interfaces;

    /// <summary>
    /// Implementation of the HILFrame class.
    /// </summary>
    [Serializable()]
    internal class HILFrame : Element
    {
        #region parameters
        /// <summary>
        /// Every parameter field stays null until CreateParameters assigns it, so both constructors
        /// call that method before any parameter is read or written.
        /// </summary>
        private IParameter m_ECUFrameId;
        private IParameter m_ECUFrameRef;
        private IParameter m_FillBit;
        private IParameter m_KeySlotWasUsed;
        private IParameter m_FlexRayKeyFrameType;
        private IParameter m_TransmissionMode;
        private IParameter m_TXCRCAlgorithmId;
        private IParameter m_TXCRCCalculationEnabled;
        private IParameter m_RXCRCAlgorithmId;
        private IParameter m_RXCRCCalculationEnabled;
        private IParameter m_TXRawDataSLGeneration;
        private IParameter m_RXRawDataSLGeneration;
        private IParameter m_IsSWDisableable;
        private IParameter m_IsHWDisableable;
        private IParameter m_IsTXPayloadLengthManipulable;
        private IParameter m_IsRXPayloadLengthManipulable;
        private IParameter m_UserDefinedId;
        private IParameter m_IgnoreUpdateBit;
        private IParameter m_MaxNumberOfSLRawDataBytes;
        private IParameter m_InitSLModelHWEnable;
        private IParameter m_InitSLModelSWEnable;
        private IParameter m_CommitAPIFunctionGeneration;
        #endregion

        #region interconnections
        /// <summary>
        /// GetParents, GetChildren and the Register and Unregister overrides return or edit these
        /// very list objects. GetObjectData writes each list under a key equal to its field name.
        /// </summary>
        private IList<IElement> m_HILCCBuffer;
        private IList<IElement> m_HILOutPort;
        private IList<IElement> m_HILInPort;
        private IList<IElement> m_HILSignalInstance;
        private IList<IElement> m_HILCommunicationTask;
        private IList<IElement> m_HILLPDU;
        #endregion

        #region construction
        /// <summary>
        /// Initializes a new instance of the <see cref="HILFrame"/> class.
        /// </summary>
        public HILFrame(string id, MessageManager.SendMessage sendMessage)
            : base(id, sendMessage)
        {
            m_Type = EElementType.HILFrame;
            // Capacity 1 is only the starting size; these two lists still grow on Add like the
            // other four.
            m_HILCCBuffer = new List<IElement>(1);
            m_HILOutPort = new List<IElement>(1);
            m_HILInPort = new List<IElement>();
            m_HILSignalInstance = new List<IElement>();
            m_HILCommunicationTask = new List<IElement>();
            m_HILLPDU = new List<IElement>();
            // Runs after the lists exist, so every parameter starts from its CreateParameters
            // default.
            CreateParameters();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HILFrame"/> class.
        /// </summary>
        public HILFrame(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Any exception inside this block is replaced by a new SerializationException in the
            // catch below, without the original as inner exception. That includes a missing key in
            // GetValue and a failed cast or conversion.
            try
            {
                // GetValue throws when a key is absent, so these five keys must be present in
                // every stream this constructor reads.
                m_HILCCBuffer = (IList<IElement>)info.GetValue("m_HILCCBuffer", typeof(IList<IElement>));
                m_HILOutPort = (IList<IElement>)info.GetValue("m_HILOutPort", typeof(IList<IElement>));
                m_HILInPort = (IList<IElement>)info.GetValue("m_HILInPort", typeof(IList<IElement>));
                m_HILSignalInstance = (IList<IElement>)info.GetValue("m_HILSignalInstance", typeof(IList<IElement>));
                m_HILCommunicationTask = (IList<IElement>)info.GetValue("m_HILCommunicationTask", typeof(IList<IElement>));

                object deserializedValue;
                // m_HILLPDU is first looked up in m_DeserializedParametes. A stream without that
                // key gets an empty list instead of failing.
                if (m_DeserializedParametes.TryGetValue("m_HILLPDU", out deserializedValue))
                {
                    m_HILLPDU = (IList<IElement>)info.GetValue("m_HILLPDU", typeof(IList<IElement>));
                }
                else
                {
                    m_HILLPDU = new List<IElement>();
                }

                // Must come after the lists and before the restore steps below, because those
                // steps write into existing parameter objects. Whatever the stream lacks keeps its
                // default from here.
                CreateParameters();
                // The conversions below use the en-US culture, so they do not depend on the
                // process culture.
                IFormatProvider provider = System.Globalization.CultureInfo.GetCultureInfo("en-US");

                // parameters
                if (m_DeserializedParametes.TryGetValue("m_ECUFrameId", out deserializedValue) && deserializedValue != null)
                {
                    // Every restore block below has the same shape: a missing key or a null entry
                    // leaves the default. For example, a stored int 42 becomes the string "42",
                    // while a null entry keeps the default empty string.
                    m_ECUFrameId.Value = Convert.ToString(deserializedValue, provider);
                }

                if (m_DeserializedParametes.TryGetValue("m_TransmissionMode", out deserializedValue) && deserializedValue != null)
                {
                    // This is a cast, not a Convert call, so a stored value of an incompatible
                    // type throws InvalidCastException, which ends as SerializationException.
                    m_TransmissionMode.Value = (ETransmissionMode)deserializedValue;
                }

                // This reads the stream key "m_KeySlotIsUsed" into m_KeySlotWasUsed, the key
                // GetObjectData writes. Keep the key string as it is, or saved values are silently
                // dropped.
                DeserializeBooleanWithAccessInfo(ref m_KeySlotWasUsed, "m_KeySlotIsUsed");

                // The default here is null, so a null written by GetObjectData reads back as null
                // as well.
                if (m_DeserializedParametes.TryGetValue("m_FlexRayKeyFrameType", out deserializedValue) && deserializedValue != null)
                {
                    m_FlexRayKeyFrameType.Value = (EFlexRayKeySlotType)deserializedValue;
                }

                // The "RW" key restores the Configurable flag separately from the value, so either
                // one can be present without the other.
                if (m_DeserializedParametes.TryGetValue("m_FlexRayKeyFrameTypeRW", out deserializedValue) && deserializedValue != null)
                {
                    m_FlexRayKeyFrameType.Configurable = Convert.ToBoolean(deserializedValue, provider);
                }

                if (m_DeserializedParametes.TryGetValue("m_FillBit", out deserializedValue) && deserializedValue != null)
                {
                    m_FillBit.Value = Convert.ToBoolean(deserializedValue, provider);
                }

                if (m_DeserializedParametes.TryGetValue("m_TXCRCAlgorithmId", out deserializedValue) && deserializedValue != null)
                {
                    // Example: a stored long 3 becomes int 3. A number outside the Int32 range
                    // makes Convert throw OverflowException, which the catch turns into
                    // SerializationException.
                    m_TXCRCAlgorithmId.Value = Convert.ToInt32(deserializedValue, provider);
                }

                if (m_DeserializedParametes.TryGetValue("m_TXCRCAlgorithmIdRW", out deserializedValue) && deserializedValue != null)
                {
                    m_TXCRCAlgorithmId.Configurable = Convert.ToBoolean(deserializedValue, provider);
                }

                // Booleans that GetObjectData writes together with an "RW" key are passed to
                // DeserializeBooleanWithAccessInfo. The two without an "RW" key, IsSWDisableable
                // and IsHWDisableable, use DeserializeBoolean.
                DeserializeBooleanWithAccessInfo(ref m_TXCRCCalculationEnabled, "m_TXCRCCalculationEnabled");

                if (m_DeserializedParametes.TryGetValue("m_RXCRCAlgorithmId", out deserializedValue) && deserializedValue != null)
                {
                    m_RXCRCAlgorithmId.Value = Convert.ToInt32(deserializedValue, provider);
                }

                if (m_DeserializedParametes.TryGetValue("m_RXCRCAlgorithmIdRW", out deserializedValue) && deserializedValue != null)
                {
                    m_RXCRCAlgorithmId.Configurable = Convert.ToBoolean(deserializedValue, provider);
                }

                // Unlike its TX counterpart, this boolean is restored inline from its value key
                // and its "RW" key. Both keys match what GetObjectData writes.
                if (m_DeserializedParametes.TryGetValue("m_RXCRCCalculationEnabled", out deserializedValue) && deserializedValue != null)
                {
                    m_RXCRCCalculationEnabled.Value = Convert.ToBoolean(deserializedValue, provider);
                }

                if (m_DeserializedParametes.TryGetValue("m_RXCRCCalculationEnabledRW", out deserializedValue) && deserializedValue != null)
                {
                    m_RXCRCCalculationEnabled.Configurable = Convert.ToBoolean(deserializedValue, provider);
                }

                DeserializeBooleanWithAccessInfo(ref m_TXRawDataSLGeneration, "m_TXRawDataSLGeneration");
                DeserializeBooleanWithAccessInfo(ref m_RXRawDataSLGeneration, "m_RXRawDataSLGeneration");
                // These two go through DeserializeBoolean because GetObjectData writes no "RW" key
                // for them.
                DeserializeBoolean(ref m_IsSWDisableable, "m_IsSWDisableable");
                DeserializeBoolean(ref m_IsHWDisableable, "m_IsHWDisableable");

                DeserializeBooleanWithAccessInfo(ref m_IsRXPayloadLengthManipulable, "m_IsRXPayloadLengthManipulable");
                DeserializeBooleanWithAccessInfo(ref m_IsTXPayloadLengthManipulable, "m_IsTXPayloadLengthManipulable");

                if (m_DeserializedParametes.TryGetValue("m_UserDefinedId", out deserializedValue) && deserializedValue != null)
                {
                    // Convert.ToUInt32 throws OverflowException for a negative stored number such
                    // as -1, so such a stream fails with SerializationException.
                    m_UserDefinedId.Value = Convert.ToUInt32(deserializedValue, provider);
                }

                DeserializeBooleanWithAccessInfo(ref m_IgnoreUpdateBit, "m_IgnoreUpdateBit");

                if (m_DeserializedParametes.TryGetValue("m_MaxNumberOfSLRawDataBytes", out deserializedValue) && deserializedValue != null)
                {
                    m_MaxNumberOfSLRawDataBytes.Value = Convert.ToUInt32(deserializedValue, provider);
                }

                if (m_DeserializedParametes.TryGetValue("m_MaxNumberOfSLRawDataBytesRW", out deserializedValue) && deserializedValue != null)
                {
                    m_MaxNumberOfSLRawDataBytes.Configurable = Convert.ToBoolean(deserializedValue, provider);
                }

                DeserializeBooleanWithAccessInfo(ref m_InitSLModelHWEnable, "m_InitSLModelHWEnable");
                DeserializeBooleanWithAccessInfo(ref m_InitSLModelSWEnable, "m_InitSLModelSWEnable");
                // Last restore step; nothing after it depends on the order of the steps above.
                DeserializeBooleanWithAccessInfo(ref m_CommitAPIFunctionGeneration, "m_CommitAPIFunctionGeneration");

            } 
            catch
            {
                // Callers see only this exception type, whichever step failed.
                throw new SerializationException();
            }
        }

        /// <summary>
        /// Rebuilds the interconnections.
        /// </summary>
        public override void RebuildInterconnections(MessageManager.SendMessage sendMessage)
        {
            // Element's own rebuild runs first, then this element's lists are passed on.
            base.RebuildInterconnections(sendMessage);
            AddListToParents(m_HILCCBuffer);
            AddListToParents(m_HILOutPort);
            AddListToParents(m_HILCommunicationTask);
            AddListToParents(m_HILInPort);
            AddListToParents(m_HILLPDU);
            // The split matches GetParents and GetChildren: the five parent lists go to
            // AddListToParents, and the single child list goes to AddListToChildren.
            AddListToChildren(m_HILSignalInstance);
        }

        /// <summary>
        /// Creates this element's parameters.
        /// </summary>
        protected void CreateParameters()
        {
            // Arguments are the out field, the parameter name, the value type and the default.
            // These names are separate from the m_ keys used by GetObjectData and the
            // serialization constructor.
            CreateParameter(out m_ECUFrameId, "ECUFrameId", typeof(String), "", false);
            CreateParameter(out m_ECUFrameRef, "ECUFrameRef", typeof(IElement), null, false);
            // Transmission mode defaults to Continuous, and only a non-null stored value
            // overrides it.
            CreateParameter(out m_TransmissionMode, "TransmissionMode", typeof(ETransmissionMode), ETransmissionMode.Continuous, true);
            // Many defaults are null. Because the restore steps skip null entries, a null value
            // saved by GetObjectData comes back as the same null default.
            CreateParameter(out m_KeySlotWasUsed, "KeySlotWasUsed", typeof(Boolean), null, true);
            CreateParameter(out m_FlexRayKeyFrameType, "FlexRayKeyFrameType", typeof(EFlexRayKeySlotType), null, true);
            CreateParameter(out m_FillBit, "FillBit", typeof(Boolean), false, true);
            CreateParameter(out m_TXCRCAlgorithmId, "TXCRCAlgorithmId", typeof(Int32), null, true);
            CreateParameter(out m_TXCRCCalculationEnabled, "TXCRCCalculationEnabled", typeof(Boolean), null, true);
            CreateParameter(out m_RXCRCAlgorithmId, "RXCRCAlgorithmId", typeof(Int32), null, true);
            CreateParameter(out m_RXCRCCalculationEnabled, "RXCRCCalculationEnabled", typeof(Boolean), null, true);
            CreateParameter(out m_TXRawDataSLGeneration, "TXRawDataSLGeneration", typeof(Boolean), false, true);
            CreateParameter(out m_RXRawDataSLGeneration, "RXRawDataSLGeneration", typeof(Boolean), false, true);
            CreateParameter(out m_IsSWDisableable, "IsSWDisableable", typeof(Boolean), null, true);
            CreateParameter(out m_IsHWDisableable, "IsHWDisableable", typeof(Boolean), null, true);
            CreateParameter(out m_IsRXPayloadLengthManipulable, "IsRXPayloadLengthManipulable", typeof(Boolean), null, false);
            CreateParameter(out m_IsTXPayloadLengthManipulable, "IsTXPayloadLengthManipulable", typeof(Boolean), null, false);
            // The u suffix makes the default a UInt32, the same type the restore step produces
            // with Convert.ToUInt32.
            CreateParameter(out m_UserDefinedId, "UserDefinedId", typeof(UInt32), 0u, true);
            CreateParameter(out m_IgnoreUpdateBit, "IgnoreUpdateBit", typeof(Boolean), null, false);
            CreateParameter(out m_MaxNumberOfSLRawDataBytes, "MaxNumberOfSLRawDataBytes", typeof(UInt32), null, false);
            // The parameter name contains "Start", but the stream key stays
            // "m_InitSLModelHWEnable". Renaming either one does not rename the other.
            CreateParameter(out m_InitSLModelHWEnable, "InitSLModelStartHWEnable", typeof(Boolean), null, false);
            CreateParameter(out m_InitSLModelSWEnable, "InitSLModelStartSWEnable", typeof(Boolean), null, false);
            CreateParameter(out m_CommitAPIFunctionGeneration, "CommitAPIFunctionGeneration", typeof(Boolean), false, false);
        }


        /// <summary>
        /// Populates the serialization info with this element's data.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SerializationInfo looks entries up by name, so the order of these calls does not
            // matter. Each key must match the string that the serialization constructor reads.
            info.AddValue("m_HILCCBuffer", m_HILCCBuffer);
            info.AddValue("m_HILOutPort", m_HILOutPort);
            info.AddValue("m_HILInPort", m_HILInPort);
            info.AddValue("m_HILSignalInstance", m_HILSignalInstance);
            info.AddValue("m_HILCommunicationTask", m_HILCommunicationTask);
            info.AddValue("m_HILLPDU", m_HILLPDU);

            // parameters
            info.AddValue("m_ECUFrameId", m_ECUFrameId.Value);
            // ECUFrameId, TransmissionMode, FillBit, UserDefinedId and the two Disableable flags
            // are written without an "RW" key, so only their values persist.
            info.AddValue("m_TransmissionMode", m_TransmissionMode.Value);
            info.AddValue("m_FlexRayKeyFrameType", m_FlexRayKeyFrameType.Value);
            info.AddValue("m_FlexRayKeyFrameTypeRW", m_FlexRayKeyFrameType.Configurable);
            // Written under "m_KeySlotIsUsed", the key the constructor reads for m_KeySlotWasUsed.
            info.AddValue("m_KeySlotIsUsed", m_KeySlotWasUsed.Value);
            info.AddValue("m_KeySlotIsUsedRW", m_KeySlotWasUsed.Configurable);
            info.AddValue("m_FillBit", m_FillBit.Value);
            info.AddValue("m_TXCRCAlgorithmId", m_TXCRCAlgorithmId.Value);
            info.AddValue("m_TXCRCAlgorithmIdRW", m_TXCRCAlgorithmId.Configurable);
            info.AddValue("m_TXCRCCalculationEnabled", m_TXCRCCalculationEnabled.Value);
            info.AddValue("m_TXCRCCalculationEnabledRW", m_TXCRCCalculationEnabled.Configurable);
            info.AddValue("m_RXCRCAlgorithmId", m_RXCRCAlgorithmId.Value);
            info.AddValue("m_RXCRCAlgorithmIdRW", m_RXCRCAlgorithmId.Configurable);
            info.AddValue("m_RXCRCCalculationEnabled", m_RXCRCCalculationEnabled.Value);
            info.AddValue("m_RXCRCCalculationEnabledRW", m_RXCRCCalculationEnabled.Configurable);
            info.AddValue("m_TXRawDataSLGeneration", m_TXRawDataSLGeneration.Value);
            info.AddValue("m_TXRawDataSLGenerationRW", m_TXRawDataSLGeneration.Configurable);
            info.AddValue("m_RXRawDataSLGeneration", m_RXRawDataSLGeneration.Value);
            info.AddValue("m_RXRawDataSLGenerationRW", m_RXRawDataSLGeneration.Configurable);
            info.AddValue("m_IsSWDisableable", m_IsSWDisableable.Value);
            info.AddValue("m_IsHWDisableable", m_IsHWDisableable.Value);
            info.AddValue("m_IsRXPayloadLengthManipulable", m_IsRXPayloadLengthManipulable.Value);
            info.AddValue("m_IsRXPayloadLengthManipulableRW", m_IsRXPayloadLengthManipulable.Configurable);
            info.AddValue("m_IsTXPayloadLengthManipulable", m_IsTXPayloadLengthManipulable.Value);
            info.AddValue("m_IsTXPayloadLengthManipulableRW", m_IsTXPayloadLengthManipulable.Configurable);
            info.AddValue("m_UserDefinedId", m_UserDefinedId.Value);
            info.AddValue("m_IgnoreUpdateBit", m_IgnoreUpdateBit.Value);
            info.AddValue("m_IgnoreUpdateBitRW", m_IgnoreUpdateBit.Configurable);
            info.AddValue("m_MaxNumberOfSLRawDataBytes", m_MaxNumberOfSLRawDataBytes.Value);
            info.AddValue("m_MaxNumberOfSLRawDataBytesRW", m_MaxNumberOfSLRawDataBytes.Configurable);
            info.AddValue("m_InitSLModelHWEnable", m_InitSLModelHWEnable.Value);
            info.AddValue("m_InitSLModelHWEnableRW", m_InitSLModelHWEnable.Configurable);
            info.AddValue("m_InitSLModelSWEnable", m_InitSLModelSWEnable.Value);
            info.AddValue("m_InitSLModelSWEnableRW", m_InitSLModelSWEnable.Configurable);
            info.AddValue("m_CommitAPIFunctionGeneration", m_CommitAPIFunctionGeneration.Value);
            info.AddValue("m_CommitAPIFunctionGenerationRW", m_CommitAPIFunctionGeneration.Configurable);
            
            // The same info is then passed to Element, after this element's own entries.
            base.GetObjectData(info, context);
        }
        #endregion

        #region interconnections helper functions
        /// <summary>
        /// Gets a children of a given type.
        /// </summary>
        /// <param name="childType">Type of the child.</param>
        /// <returns></returns>
        public override IList<IElement> GetChildren(EElementType childType)
        {
            IList<IElement> retVal;
            // HILSignalInstance is the only child kind; any other type throws
            // IncorrectElementTypeException. The caller gets the field's own list, so changes to
            // it change this element.
            switch (childType)
            {
                case EElementType.HILSignalInstance:
                    retVal = m_HILSignalInstance;
                    break;
                default:
                    throw new IncorrectElementTypeException(childType);
            }
            return retVal;
        }

        /// <summary>
        /// Gets a parent of a given type.
        /// </summary>
        /// <param name="parentType">Type of the parent.</param>
        /// <returns></returns>
        public override IList<IElement> GetParents(EElementType parentType)
        {
            IList<IElement> retVal;
            // These are the five accepted parent kinds; any other type throws. As with
            // GetChildren, the returned list is the field itself.
            switch (parentType)
            {
                case EElementType.HILCCBuffer:
                    retVal = m_HILCCBuffer;
                    break;
                case EElementType.HILOutPort:
                    retVal = m_HILOutPort;
                    break;
                case EElementType.HILInPort:
                    retVal = m_HILInPort;
                    break;
                case EElementType.HILCommunicationTask:
                    retVal = m_HILCommunicationTask;
                    break;
                case EElementType.HILLPDU:
                    retVal = m_HILLPDU;
                    break;
                default:
                    throw new IncorrectElementTypeException(parentType);
            }
            return retVal;
        }

        /// <summary>
        /// Registers a child
        /// </summary>
        /// <param name="childElement">The child element.</param>
        public override void RegisterChild(IElementSuperUser childElement)
        {
            IElement childElementAsIElement = childElement as IElement;
            // The type check runs before anything changes, so a rejected type leaves the list
            // untouched and never reaches base.RegisterChild. List.Add does not check for
            // duplicates, so registering the same child twice stores it twice.
            switch (childElement.Type)
            {
                case EElementType.HILSignalInstance:
                    m_HILSignalInstance.Add(childElementAsIElement);
                    break;
                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }
            base.RegisterChild(childElement);
        }

        /// <summary> 
        /// Unregisters a child.
        /// </summary>
        /// <param name="childElement">The child element.</param>
        public override void UnregisterChild(IElementSuperUser childElement)
        {
            IElement childElementAsIElement = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.HILSignalInstance:
                    // List.Remove drops only the first match and ignores an element that is not
                    // present. base.UnregisterChild runs in both cases.
                    m_HILSignalInstance.Remove(childElementAsIElement);
                    break;
                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }
            base.UnregisterChild(childElement);
        }

        /// <summary>
        /// Registers a parent.
        /// </summary>
        /// <param name="parentElement">The parent element.</param>
        public override void RegisterParent(IElementSuperUser parentElement)
        {
            IElement parentElementAsIElement = parentElement as IElement;
            // As with children, an unknown type throws before any list or the base class is
            // touched, and the same parent registered twice appears twice.
            switch (parentElement.Type)
            {
                case EElementType.HILCCBuffer:
                    m_HILCCBuffer.Add(parentElementAsIElement);
                    break;   
                case EElementType.HILOutPort:
                    m_HILOutPort.Add(parentElementAsIElement);
                    break;
                case EElementType.HILInPort:
                    m_HILInPort.Add(parentElementAsIElement);
                    break;
                case EElementType.HILCommunicationTask:
                    m_HILCommunicationTask.Add(parentElementAsIElement);
                    break;
                case EElementType.HILLPDU:
                    m_HILLPDU.Add(parentElementAsIElement);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.RegisterParent(parentElement);
        }

        /// <summary>
        /// Unregisters a parent
        /// </summary>
        /// <param name="parentElement">The parent element.</param>
        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            IElement parentElementAsIElement = parentElement as IElement;
            // Each case removes one occurrence from the list for that type. A parent that was
            // never registered is ignored here, but base.UnregisterParent is still called.
            switch (parentElement.Type)
            {
                case EElementType.HILCCBuffer:
                    m_HILCCBuffer.Remove(parentElementAsIElement);
                    break;
                case EElementType.HILOutPort:
                    m_HILOutPort.Remove(parentElementAsIElement);
                    break;
                case EElementType.HILInPort:
                    m_HILInPort.Remove(parentElementAsIElement);
                    break;
                case EElementType.HILCommunicationTask:
                    m_HILCommunicationTask.Remove(parentElementAsIElement);
                    break;
                case EElementType.HILLPDU:
                    m_HILLPDU.Remove(parentElementAsIElement);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.UnregisterParent(parentElement);
        }
        #endregion
    }
}
