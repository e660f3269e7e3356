/*
 * HILOutPort is one node in an element graph. It holds a fixed set of named parameters and typed
 * lists of child elements (HILFrame, HILSignalInstance, HILLPDU) and parent elements
 * (HILCommunicationTask). The Register/Unregister overrides sort each linked element into the list
 * for its type, or throw for a type the port does not accept, and then pass the element on to the
 * base class. GetChildren and GetParents hand those lists back by type. For persistence,
 * GetObjectData writes the lists and the parameter values under string keys, and the
 * deserialization constructor reads the same keys back; RebuildInterconnections then returns the
 * restored lists to the base class.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

using torneTec.FlexRayMM.MessageManager.Interfaces;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using System.Collections.Generic;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    #region HIL Task / PDU Configuration

    #region HILOutPort
    /// <summary>
    /// Class is deriving OutPort and represents the out port of a HIL Task
    /// </summary>
    [Serializable]
    internal class HILOutPort : OutPort
    {
        #region private fields
        //declare parameters
        private IParameter m_ECUPortId;
        /// <summary>
        /// Unlike the other parameters, GetObjectData stores neither this reference parameter nor
        /// m_ECURef, and the deserialization constructor never reads them.
        /// </summary>
        private IParameter m_ECUPortRef;
        private IParameter m_ECUId;
        private IParameter m_ECURef;
        private IParameter m_IsSimulated;
        private IParameter m_IsMonitored;
        private IParameter m_SLBlockGeneration;
        private IParameter m_CCMembership;
        private IParameter m_TaskChainCounterValue;
        /// <summary>
        /// Declared as bool but created with a null default, so its Value may be null until
        /// something assigns it.
        /// </summary>
        private IParameter m_TXPayloadLengthPort;
        private IParameter m_IsUsedAsAliveCounter;
        /// <summary>
        /// The three alive-counter parameters are typed object, so they take whatever value is
        /// assigned or deserialized, with no conversion.
        /// </summary>
        private IParameter m_AliveCounterStart;
        private IParameter m_AliveCounterStop;
        private IParameter m_AliveCounterIncrement;
        private IParameter m_GenerateTRCSignalVariable;
        private IParameter m_GenerateTRCFrameVariable;
        private IParameter m_GenerateTRCPDUTXControlVariables;
        private IParameter m_GenerateTRCPDURawDataVariables;
        private IParameter m_GenerateTRCPDUCRCVariables;
        private IParameter m_GenerateTRCPDUUpdateBitVariables;
        private IParameter m_GenerateTRCSignalValueVariables;
        private IParameter m_GenerateTRCSignalValidityVariables;
        private IParameter m_GenerateTRCSignalAliveCounterVariables;

        //children lists
        private IList<IElement> m_HILFrame;
        /// <summary>
        /// Child lists, one per child type that RegisterChild accepts. GetChildren returns these
        /// same list objects, so a caller that edits a returned list edits this port's state.
        /// </summary>
        private IList<IElement> m_HILSignalInstance;
        private IList<IElement> m_HILLPDU;

        //parent lists
        private IList<IElement> m_HILCommunicationTask;
        #endregion

        #region constructors
        /// <summary>
        /// Builds a fresh port: it sets the element type, starts with empty link lists and gives
        /// every parameter its default from CreateParameters.
        /// </summary>
        public HILOutPort(string id, SendMessage sendMessage)
            : base(id, sendMessage)
        {
            this.m_Type = EElementType.HILOutPort;

            // The 1 is only the starting capacity; Add still grows the list if more
            // HILCommunicationTask parents are registered.
            m_HILCommunicationTask = new List<IElement>(1);
            m_HILFrame = new List<IElement>();
            m_HILSignalInstance = new List<IElement>();
            m_HILLPDU = new List<IElement>();

            // This must run in every constructor, because all the parameter fields stay null until
            // CreateParameters assigns them.
            CreateParameters();

        }//end of constructor

        /// <summary>
        /// Restores a port written by GetObjectData. The link lists are read from info. Parameter
        /// values are taken from m_DeserializedParametes by the same keys GetObjectData used, and
        /// each one overwrites the default that CreateParameters has just set.
        /// </summary>
        public HILOutPort(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Any exception in the block, such as a missing key, a failed cast or a failed
            // conversion, is replaced by a bare SerializationException, so the original cause is
            // not passed on.
            try
            {
                //create element interconnection
                m_HILCommunicationTask = (IList<IElement>)info.GetValue("m_HILCommunicationTask", typeof(IList<IElement>));
                // These lists are read without a presence check; a stream missing any of these
                // keys fails the whole load.
                m_HILFrame = (IList<IElement>)info.GetValue("m_HILFrame", typeof(IList<IElement>));
                m_HILSignalInstance = (IList<IElement>)info.GetValue("m_HILSignalInstance", typeof(IList<IElement>));
                // The variable is reused as the out target for every dictionary lookup below.
                object val;
                // The HILLPDU list is optional. Without the key the port gets an empty list, so a
                // stream written without m_HILLPDU still loads.
                if (this.m_DeserializedParametes.TryGetValue("m_HILLPDU", out val))
                    m_HILLPDU = (IList<IElement>)info.GetValue("m_HILLPDU", typeof(IList<IElement>));
                else
                    m_HILLPDU = new List<IElement>();

                //add all param's
                CreateParameters();

                //get Parameter's values
                IFormatProvider cultureFormatProvider = System.Globalization.CultureInfo.GetCultureInfo("en-US");

                // Each value is applied only when its key is present and non-null; otherwise the
                // default stays. For example, a missing m_ECUId leaves the empty string.
                // Conversions use the en-US culture, so number text is parsed the same way on
                // every machine.
                if (this.m_DeserializedParametes.TryGetValue("m_ECUPortId", out val) && val != null)
                    this.m_ECUPortId.Value = Convert.ToString(val, cultureFormatProvider);
                if (this.m_DeserializedParametes.TryGetValue("m_ECUId", out val) && val != null)
                    this.m_ECUId.Value = Convert.ToString(val, cultureFormatProvider);
                // The plain boolean helper is used only for the two flags that GetObjectData
                // writes without an "RW" companion key; the WithAccessInfo variant is used exactly
                // for the booleans that do have one.
                this.DeserializeBoolean(ref m_IsSimulated, "m_IsSimulated");
                this.DeserializeBoolean(ref m_IsMonitored, "m_IsMonitored");
                this.DeserializeBooleanWithAccessInfo(ref m_SLBlockGeneration, "m_SLBlockGeneration");
                // If the key is absent, the value stays at the -1 default. A stored value of "5"
                // converts to 5, while non-numeric text throws and ends as a
                // SerializationException.
                if (this.m_DeserializedParametes.TryGetValue("m_TaskChainCounterValue", out val) && val != null)
                    this.m_TaskChainCounterValue.Value = Convert.ToInt32(val, cultureFormatProvider);
                // Absent and stored-as-null both end at 1: the first keeps the CreateParameters
                // default, and the second sets 1 explicitly.
                if (this.m_DeserializedParametes.TryGetValue("m_CCMembership", out val))
                {
                    if (val != null)
                    {
                        // A stored 2, whether boxed int or the string "2", becomes the int 2.
                        this.m_CCMembership.Value = Convert.ToInt32(val, cultureFormatProvider);
                    }
                    else
                    {
                        this.m_CCMembership.Value = 1; // default value
                    }
                }
                this.DeserializeBooleanWithAccessInfo(ref m_TXPayloadLengthPort, "m_TXPayloadLengthPort");
                this.DeserializeBooleanWithAccessInfo(ref m_IsUsedAsAliveCounter, "m_IsUsedAsAliveCounter");
                // Alive-counter values are assigned exactly as stored. Their access flags come
                // from separate "RW" keys, are converted to bool and set Configurable rather than
                // Value.
                if (this.m_DeserializedParametes.TryGetValue("m_AliveCounterStart", out val) && val != null)
                    this.m_AliveCounterStart.Value = val;
                if (this.m_DeserializedParametes.TryGetValue("m_AliveCounterStartRW", out val) && val != null)
                    this.m_AliveCounterStart.Configurable = Convert.ToBoolean(val, cultureFormatProvider);
                if (this.m_DeserializedParametes.TryGetValue("m_AliveCounterStop", out val) && val != null)
                    this.m_AliveCounterStop.Value = val;
                if (this.m_DeserializedParametes.TryGetValue("m_AliveCounterStopRW", out val) && val != null)
                    this.m_AliveCounterStop.Configurable = Convert.ToBoolean(val, cultureFormatProvider);
                if (this.m_DeserializedParametes.TryGetValue("m_AliveCounterIncrement", out val) && val != null)
                    this.m_AliveCounterIncrement.Value = val;
                if (this.m_DeserializedParametes.TryGetValue("m_AliveCounterIncrementRW", out val) && val != null)
                    this.m_AliveCounterIncrement.Configurable = Convert.ToBoolean(val, cultureFormatProvider);
                this.DeserializeBooleanWithAccessInfo(ref m_GenerateTRCSignalVariable, "m_GenerateTRCSignalVariable");
                this.DeserializeBooleanWithAccessInfo(ref m_GenerateTRCFrameVariable, "m_GenerateTRCFrameVariable");
                this.DeserializeBooleanWithAccessInfo(ref m_GenerateTRCPDUTXControlVariables, "m_GenerateTRCPDUTXControlVariables");
                this.DeserializeBooleanWithAccessInfo(ref m_GenerateTRCPDURawDataVariables, "m_GenerateTRCPDURawDataVariables");
                this.DeserializeBooleanWithAccessInfo(ref m_GenerateTRCPDUCRCVariables, "m_GenerateTRCPDUCRCVariables");
                this.DeserializeBooleanWithAccessInfo(ref m_GenerateTRCPDUUpdateBitVariables, "m_GenerateTRCPDUUpdateBitVariables");
                this.DeserializeBooleanWithAccessInfo(ref m_GenerateTRCSignalValueVariables, "m_GenerateTRCSignalValueVariables");
                this.DeserializeBooleanWithAccessInfo(ref m_GenerateTRCSignalValidityVariables , "m_GenerateTRCSignalValidityVariables");
                this.DeserializeBooleanWithAccessInfo(ref m_GenerateTRCSignalAliveCounterVariables, "m_GenerateTRCSignalAliveCounterVariables");
            }
            catch
            {
                // The thrown exception carries no message or inner exception.
                throw new SerializationException();
            }//end of try - catch


        }//end of constructor
        #endregion

        #region public methods

        /// <summary>
        /// This rebuild the interconnections by including the Parent and Children list
        /// Overriden to ensure that the sendMessage's Parernt and Children list are updated
        /// </summary>
        /// <param name="sendMessage"></param>
        public override void RebuildInterconnections(SendMessage sendMessage)
        {
            // call base class first
            base.RebuildInterconnections(sendMessage);
            // add your children to the rebuilt list
            AddListToParents(m_HILCommunicationTask);
            // Child lists go to AddListToChildren after the base call. An ECU parent has no list
            // here; GetParents reads it from the base class's m_ECU.
            AddListToChildren(m_HILFrame);
            AddListToChildren(m_HILSignalInstance);
            AddListToChildren(m_HILLPDU);
        }//end of public void RebuildInterconnections( SendMessage sendMessage )

        #endregion

        #region protected methods
        /// <summary>
        /// Both constructors call this. Each out argument replaces its field with a new parameter
        /// holding the given name, type and default, so calling it again would reset every value to
        /// these defaults.
        /// </summary>
        protected void CreateParameters()
        {
            //declare parameters
            CreateParameter(out m_ECUPortId, "ECUPortId", typeof(string), "", false);
            // Reference parameters typed IElement start as null.
            CreateParameter(out m_ECUPortRef, "ECUPortRef", typeof(IElement), null, false);            
            CreateParameter(out m_ECUId, "ECUId", typeof(string), "", false);
            CreateParameter(out m_ECURef, "ECURef", typeof(IElement), null, false);
            CreateParameter(out m_IsSimulated, "IsSimulated", typeof(bool), false, false);
            CreateParameter(out m_IsMonitored, "IsMonitored", typeof(bool), false, false);
            CreateParameter(out m_SLBlockGeneration, "SLBlockGeneration", typeof(bool), false, true);
            // -1 is the starting value until one is assigned or deserialized.
            CreateParameter(out m_TaskChainCounterValue, "TaskChainCounterValue", typeof(int), -1, false);
            // Default 1, the same value the deserialization constructor applies when the stored
            // value is null.
            CreateParameter(out m_CCMembership, "CCMembership", typeof(int), 1, false);
            CreateParameter(out m_TXPayloadLengthPort, "TXPayloadLengthPort", typeof(bool), null, false);
            CreateParameter(out m_IsUsedAsAliveCounter, "IsUsedAsAliveCounter", typeof(bool), false, true);
            // Typed object with a null default, which matches the untyped assignment during
            // deserialization.
            CreateParameter(out m_AliveCounterStart, "AliveCounterStart", typeof(object), null, false);
            CreateParameter(out m_AliveCounterStop, "AliveCounterStop", typeof(object), null, false);
            CreateParameter(out m_AliveCounterIncrement, "AliveCounterIncrement", typeof(object), null, false);
            CreateParameter(out m_GenerateTRCSignalVariable, "GenerateTRCSignalVariable", typeof(bool), false, true);
            CreateParameter(out m_GenerateTRCFrameVariable, "GenerateTRCFrameVariable", typeof(bool), false, true);
            CreateParameter(out m_GenerateTRCPDUTXControlVariables, "GenerateTRCPDUTXControlVariables", typeof(bool), false, true);
            // The final flag differs across these TRC switches: Raw data, CRC, UpdateBit, validity
            // and alive-counter variables pass false, while the others pass true.
            CreateParameter(out m_GenerateTRCPDURawDataVariables, "GenerateTRCPDURawDataVariables", typeof(bool), false, false);
            CreateParameter(out m_GenerateTRCPDUCRCVariables, "GenerateTRCPDUCRCVariables", typeof(bool), false, false);
            CreateParameter(out m_GenerateTRCPDUUpdateBitVariables, "GenerateTRCPDUUpdateBitVariables", typeof(bool), false, false);
            CreateParameter(out m_GenerateTRCSignalValueVariables, "GenerateTRCSignalValueVariables", typeof(bool), false, true);
            CreateParameter(out m_GenerateTRCSignalValidityVariables, "GenerateTRCSignalValidityVariables", typeof(bool), false, false);
            CreateParameter(out m_GenerateTRCSignalAliveCounterVariables, "GenerateTRCSignalAliveCounterVariables", typeof(bool), false, false);
        }//end of protected void CreateParameters()
        #endregion

        #region public ISerializable Member
        /// <summary>
        /// Every key written here must be spelled the same as the key the deserialization
        /// constructor looks up; a renamed key is silently ignored on load and the default stays.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            //store children list
            info.AddValue("m_HILCommunicationTask", m_HILCommunicationTask);
            // All four link lists are stored, including m_HILLPDU, which the loading constructor
            // also accepts as missing.
            info.AddValue("m_HILFrame", m_HILFrame);
            info.AddValue("m_HILSignalInstance", m_HILSignalInstance);
            info.AddValue("m_HILLPDU", m_HILLPDU);

            //store all ParameterManager
            info.AddValue("m_ECUPortId", this.m_ECUPortId.Value);            
            info.AddValue("m_ECUId", this.m_ECUId.Value);
            info.AddValue("m_IsSimulated", this.m_IsSimulated.Value);
            info.AddValue("m_IsMonitored", this.m_IsMonitored.Value);
            info.AddValue("m_SLBlockGeneration", this.m_SLBlockGeneration.Value);
            // Each "RW" key stores the parameter's Configurable flag next to its value, so the
            // loader can restore both.
            info.AddValue("m_SLBlockGenerationRW", this.m_SLBlockGeneration.Configurable);
            info.AddValue("m_TaskChainCounterValue", this.m_TaskChainCounterValue.Value);
            info.AddValue("m_CCMembership", this.m_CCMembership.Value);
            info.AddValue("m_TXPayloadLengthPort", this.m_TXPayloadLengthPort.Value);
            info.AddValue("m_TXPayloadLengthPortRW", this.m_TXPayloadLengthPort.Configurable);
            info.AddValue("m_IsUsedAsAliveCounter", this.m_IsUsedAsAliveCounter.Value);
            info.AddValue("m_IsUsedAsAliveCounterRW", this.m_IsUsedAsAliveCounter.Configurable);
            info.AddValue("m_AliveCounterStart", this.m_AliveCounterStart.Value);
            info.AddValue("m_AliveCounterStartRW", this.m_AliveCounterStart.Configurable);
            info.AddValue("m_AliveCounterStop", this.m_AliveCounterStop.Value);
            info.AddValue("m_AliveCounterStopRW", this.m_AliveCounterStop.Configurable);
            info.AddValue("m_AliveCounterIncrement", this.m_AliveCounterIncrement.Value);
            info.AddValue("m_AliveCounterIncrementRW", this.m_AliveCounterIncrement.Configurable);
            info.AddValue("m_GenerateTRCSignalVariable", this.m_GenerateTRCSignalVariable.Value);
            info.AddValue("m_GenerateTRCSignalVariableRW", this.m_GenerateTRCSignalVariable.Configurable);
            info.AddValue("m_GenerateTRCFrameVariable", this.m_GenerateTRCFrameVariable.Value);
            info.AddValue("m_GenerateTRCFrameVariableRW", this.m_GenerateTRCFrameVariable.Configurable);
            info.AddValue("m_GenerateTRCPDUTXControlVariables", this.m_GenerateTRCPDUTXControlVariables.Value);
            info.AddValue("m_GenerateTRCPDUTXControlVariablesRW", this.m_GenerateTRCPDUTXControlVariables.Configurable);
            info.AddValue("m_GenerateTRCPDURawDataVariables", this.m_GenerateTRCPDURawDataVariables.Value);
            info.AddValue("m_GenerateTRCPDURawDataVariablesRW", this.m_GenerateTRCPDURawDataVariables.Configurable);
            info.AddValue("m_GenerateTRCPDUCRCVariables", this.m_GenerateTRCPDUCRCVariables.Value);
            info.AddValue("m_GenerateTRCPDUCRCVariablesRW", this.m_GenerateTRCPDUCRCVariables.Configurable);
            info.AddValue("m_GenerateTRCPDUUpdateBitVariables", this.m_GenerateTRCPDUUpdateBitVariables.Value);
            info.AddValue("m_GenerateTRCPDUUpdateBitVariablesRW", this.m_GenerateTRCPDUUpdateBitVariables.Configurable);
            info.AddValue("m_GenerateTRCSignalValueVariables", this.m_GenerateTRCSignalValueVariables.Value);
            info.AddValue("m_GenerateTRCSignalValueVariablesRW", this.m_GenerateTRCSignalValueVariables.Configurable);
            info.AddValue("m_GenerateTRCSignalValidityVariables", this.m_GenerateTRCSignalValidityVariables.Value);
            info.AddValue("m_GenerateTRCSignalValidityVariablesRW", this.m_GenerateTRCSignalValidityVariables.Configurable);
            info.AddValue("m_GenerateTRCSignalAliveCounterVariables", this.m_GenerateTRCSignalAliveCounterVariables.Value);
            info.AddValue("m_GenerateTRCSignalAliveCounterVariablesRW", this.m_GenerateTRCSignalAliveCounterVariables.Configurable);

            // The base class adds its own entries after this class's entries.
            base.GetObjectData(info, context);
        }//end of public void GetObjectData(SerializationInfo info, StreamingContext context)
        #endregion

        #region IElementSuperUser Members

        /// <summary>
        /// Returns the live child list for a type. Any type other than the three child types throws
        /// IncorrectElementTypeException instead of returning an empty list.
        /// </summary>
        public override IList<IElement> GetChildren(EElementType childType)
        {
            IList<IElement> childList;
            switch (childType)
            {
                // HILOutPort possible children
                case EElementType.HILFrame:
                    childList = m_HILFrame;
                    break;
                case EElementType.HILSignalInstance:
                    childList = m_HILSignalInstance;
                    break;
                case EElementType.HILLPDU:
                    childList = m_HILLPDU;
                    break;

                default:
                    // invalid type specified
                    throw new IncorrectElementTypeException(childType);
            }
            return childList;
        }//end of public IList<IElement> GetChildren( EElementType childType )

        /// <summary>
        /// ECU parents come from the base class's m_ECU, which RegisterParent here never adds to
        /// directly; HILCommunicationTask parents come from this class's list.
        /// </summary>
        public override IList<IElement> GetParents(EElementType parentType)
        {
            IList<IElement> parentList;
            switch (parentType)
            {
                // HILOutPort possible parents
                case EElementType.ECU:
                    parentList = m_ECU;
                    break;
                case EElementType.HILCommunicationTask:
                    parentList = m_HILCommunicationTask;
                    break;
                default:
                    // invalid type specified
                    throw new IncorrectElementTypeException(parentType);
            }
            return parentList;
        }//end of public IList<IElement> GetParents( EElementType parentType )

        /// <summary>
        /// An accepted child is added to its typed list and then passed to the base class. An
        /// unaccepted type throws before the base call, so neither side records it. List.Add allows
        /// duplicates, so registering the same child twice gives two entries.
        /// </summary>
        public override void RegisterChild(IElementSuperUser childElement)
        {
            IElement chElem = childElement as IElement;
            switch (childElement.Type)
            {
                // HILOutPort possible children
                case EElementType.HILFrame:
                    {
                        m_HILFrame.Add(chElem);
                        break;
                    }
                case EElementType.HILSignalInstance:
                    {
                        m_HILSignalInstance.Add(chElem);
                        break;
                    }
                case EElementType.HILLPDU:
                    {
                        m_HILLPDU.Add(chElem);
                        break;
                    }

                default:
                    // invalid type specified
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }
            // The base registration runs only after the local list is updated.
            base.RegisterChild(childElement);
        }//end of public void RegisterChild( IElementSuperUser childElement )

        /// <summary>
        /// List.Remove deletes only the first matching entry and returns false when none matches,
        /// which is ignored here; so unregistering an absent child changes no local list but still
        /// reaches the base class.
        /// </summary>
        public override void UnregisterChild(IElementSuperUser childElement)
        {
            IElement chElem = childElement as IElement;
            switch (childElement.Type)
            {
                // HILOutPort possible children
                case EElementType.HILFrame:
                    {
                        m_HILFrame.Remove(chElem);
                        break;
                    }
                case EElementType.HILSignalInstance:
                    {
                        m_HILSignalInstance.Remove(chElem);
                        break;
                    }
                case EElementType.HILLPDU:
                    {
                        m_HILLPDU.Remove(chElem);
                        break;
                    }

                default:
                    // invalid type specified
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }
            base.UnregisterChild(childElement);
        }//end of public void UnregisterChild( IElementSuperUser childElement )

        /// <summary>
        /// An ECU parent is accepted but not stored locally; only the base registration records it.
        /// A HILCommunicationTask parent is stored in this class's list as well.
        /// </summary>
        public override void RegisterParent(IElementSuperUser parentElement)
        {
            IElement pElem = parentElement as IElement;
            switch (parentElement.Type)
            {
                // HILOutPort possible parents
                case EElementType.ECU:
                    break;
                case EElementType.HILCommunicationTask:
                    // List.Add does not check for duplicates, so repeated registration of one task
                    // gives repeated entries.
                    m_HILCommunicationTask.Add(pElem); 
                    break;
                default:
                    // invalid type specified
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.RegisterParent(parentElement);
        }//end of public void RegisterParent( IElementSuperUser parentElement )

        /// <summary>
        /// This mirrors RegisterParent: an ECU parent is left to the base class, a
        /// HILCommunicationTask parent loses its first matching entry, and any other type throws
        /// before the base call.
        /// </summary>
        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            IElement pElem = parentElement as IElement;
            switch (parentElement.Type)
            {
                // HILOutPort possible parents
                case EElementType.ECU:
                    break;
                case EElementType.HILCommunicationTask:
                    {
                        // Removing a task that is not in the list is a no-op here, and the base
                        // unregistration still runs.
                        m_HILCommunicationTask.Remove(pElem);
                        break;
                    }
                default:
                    // invalid type specified
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.UnregisterParent(parentElement);
        }//end of public void UnregisterParent( IElementSuperUser parentElement )
        #endregion    
    }//end of internal class HILOutPort
    #endregion
    #endregion
}//end of namespace torneTec.FlexRayMM.FlexRayDataModel
