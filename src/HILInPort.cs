/*
 * Models a HIL input port as an InPort element that holds a set of named IParameter settings plus
 * four relation lists: child HIL frames, signal instances and LPDUs, and parent HIL communication
 * tasks. A new instance starts with empty lists and default parameters. A deserialized instance
 * restores the lists from SerializationInfo, recreates the parameters with their defaults, then
 * overlays saved values read from the inherited m_DeserializedParametes lookup.
 * RebuildInterconnections must then run to re-link the restored lists, and the Register/Unregister
 * overrides keep the lists in step before passing each call on to the base class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Globalization;

using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.ProjectManager.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    /// <summary>
    /// Implements a HIL path.
    /// </summary>
    [Serializable()]
    class HILInPort : InPort
    {
        /// <summary>
        /// Every IParameter field is assigned by CreateParameters, which both constructors call, so
        /// none is null once construction finishes.
        /// </summary>
        private IParameter m_ECUPortId;
        /// <summary>
        /// ECUPortRef and ECURef are not written by GetObjectData or read back in the
        /// deserialization constructor, so a deserialized instance holds the null default from
        /// CreateParameters for both.
        /// </summary>
        private IParameter m_ECUPortRef;
        private IParameter m_ECUId;
        private IParameter m_ECURef;
        private IParameter m_IsSimulated;
        private IParameter m_IsMonitored;
        private IParameter m_SLBlockGeneration;
        private IParameter m_ReadStatusPort;
        private IParameter m_CCMembership;
        private IParameter m_GenerateTRCSignalVariable;
        private IParameter m_GenerateTRCFrameVariable;
        private IParameter m_GenerateTRCPDURawDataVariables;
        private IParameter m_GenerateTRCPDUCRCVariables;
        private IParameter m_GenerateTRCPDUUpdateBitVariables;
        private IParameter m_GenerateTRCPDUReceiveStatusVariables;
        private IParameter m_GenerateTRCSignalValueVariables;
        private IParameter m_GenerateTRCSignalStatusVariables;
        /// <summary>
        /// Child lists, returned directly by GetChildren and filled by RegisterChild; callers get
        /// the live list, not a copy.
        /// </summary>
        private IList<IElement> m_HILFrame;

        private IList<IElement> m_HILSignalInstance;

        private IList<IElement> m_HILLPDU;

        /// <summary>
        /// Parent list for communication tasks; the ECU parent is kept in the inherited m_ECU
        /// instead.
        /// </summary>
        private IList<IElement> m_HILCommunicationTask;

        /// <summary>
        /// Created as an int with default -1 and as a bool with default null, respectively.
        /// </summary>
        private IParameter m_TaskChainCounterValue;
        private IParameter m_RXPayloadLengthPort;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="id">ID of the HIlInPort element.</param>
        /// <param name="sendMessage">SendMessage delegate.</param>
        public HILInPort(string id, SendMessage sendMessage)
            : base(id, sendMessage)
        {
            m_Type = EElementType.HILInPort;
            // The 1 is only an initial capacity; RegisterParent can add any number of tasks.
            m_HILCommunicationTask = new List<IElement>(1);
            m_HILFrame = new List<IElement>();
            m_HILSignalInstance = new List<IElement>();
            m_HILLPDU = new List<IElement>();

            // Must run after the base constructor so the parameters exist before any caller reads
            // or sets them.
            CreateParameters();
        }

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        public HILInPort(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            try
            {
                // These three keys are read unconditionally, so a missing key throws and is turned
                // into a SerializationException by the catch below.
                this.m_HILCommunicationTask = (IList<IElement>)info.GetValue("m_HILCommunicationTask", typeof(IList<IElement>));
                this.m_HILFrame = (IList<IElement>)info.GetValue("m_HILFrame", typeof(IList<IElement>));
                this.m_HILSignalInstance = (IList<IElement>)info.GetValue("m_HILSignalInstance", typeof(IList<IElement>));
                object value;
                // m_HILLPDU is looked up before it is read, so a stream without that key still
                // deserializes; the empty list keeps GetChildren(HILLPDU) and
                // RebuildInterconnections from meeting a null list.
                if (m_DeserializedParametes.TryGetValue("m_HILLPDU", out value))
                {
                    this.m_HILLPDU = (IList<IElement>)info.GetValue("m_HILLPDU", typeof(IList<IElement>));
                }
                else
                {
                    this.m_HILLPDU = new List<IElement>();
                }
                // Parameters are rebuilt here with their defaults before the saved values are
                // applied, because the assignments below write to .Value of these objects; any key
                // absent from the stream keeps its default.
                this.CreateParameters();
                // A fixed en-US culture makes the string and int conversions independent of the
                // current thread culture.
                IFormatProvider provider = System.Globalization.CultureInfo.GetCultureInfo("en-US");
                // A missing or null entry leaves the empty-string default in place.
                if (m_DeserializedParametes.TryGetValue("m_ECUPortId", out value) && value != null)
                {
                    this.m_ECUPortId.Value = Convert.ToString(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_ECUId", out value) && value != null)
                {
                    this.m_ECUId.Value = Convert.ToString(value, provider);
                }
                // The two DeserializeBoolean fields are exactly the booleans for which
                // GetObjectData writes no "RW" companion key; each
                // DeserializeBooleanWithAccessInfo field below has one.
                DeserializeBoolean(ref m_IsSimulated, "m_IsSimulated");
                DeserializeBoolean(ref m_IsMonitored, "m_IsMonitored");
                DeserializeBooleanWithAccessInfo(ref m_SLBlockGeneration, "m_SLBlockGeneration");
                DeserializeBooleanWithAccessInfo(ref m_ReadStatusPort, "m_ReadStatusPort");
                // Missing or null leaves the default -1.
                if (m_DeserializedParametes.TryGetValue("m_TaskChainCounterValue", out value) && value != null)
                {
                    this.m_TaskChainCounterValue.Value = Convert.ToInt32(value, provider);
                }
                // Three outcomes: key absent keeps the default 1, key present but null sets 1
                // explicitly, any other value is converted, e.g. the string "2" becomes 2.
                if (m_DeserializedParametes.TryGetValue("m_CCMembership", out value))
                {
                    if (value != null)
                    {
                        this.m_CCMembership.Value = Convert.ToInt32(value, provider);
                    }
                    else
                    {
                        this.m_CCMembership.Value = 1;
                    }
                }
                DeserializeBooleanWithAccessInfo(ref m_RXPayloadLengthPort, "m_RXPayloadLengthPort");
                DeserializeBooleanWithAccessInfo(ref m_GenerateTRCSignalVariable, "m_GenerateTRCSignalVariable");
                DeserializeBooleanWithAccessInfo(ref m_GenerateTRCFrameVariable, "m_GenerateTRCFrameVariable");
                DeserializeBooleanWithAccessInfo(ref m_GenerateTRCPDURawDataVariables, "m_GenerateTRCPDURawDataVariables");
                DeserializeBooleanWithAccessInfo(ref m_GenerateTRCPDUCRCVariables, "m_GenerateTRCPDUCRCVariables");
                DeserializeBooleanWithAccessInfo(ref m_GenerateTRCPDUUpdateBitVariables, "m_GenerateTRCPDUUpdateBitVariables");
                DeserializeBooleanWithAccessInfo(ref m_GenerateTRCPDUReceiveStatusVariables, "m_GenerateTRCPDUReceiveStatusVariables");
                DeserializeBooleanWithAccessInfo(ref m_GenerateTRCSignalValueVariables, "m_GenerateTRCSignalValueVariables");
                DeserializeBooleanWithAccessInfo(ref m_GenerateTRCSignalStatusVariables, "m_GenerateTRCSignalStatusVariables");
            }
            catch
            {
                // Any failure above, such as a missing key or a failed cast or conversion, comes
                // out as a plain SerializationException without the original exception attached.
                throw new SerializationException();
            }

        }

        /// <summary>
        /// Rebuild relations between serialized elements
        /// </summary>
        public override void RebuildInterconnections(SendMessage sendMessage)
        {
            // Base relations are rebuilt first, then the lists restored in the constructor are
            // linked up; communication tasks go in as parents, frames, signal instances and LPDUs
            // as children.
            base.RebuildInterconnections(sendMessage);
            AddListToParents(m_HILCommunicationTask);
            AddListToChildren(m_HILFrame);
            AddListToChildren(m_HILSignalInstance);
            AddListToChildren(m_HILLPDU);
        }

        /// <summary>
        /// Create parameters
        /// </summary>
        protected void CreateParameters()
        {
            // Each call assigns a new IParameter to the out field with its name, value type and
            // default; calling this again replaces the parameter objects and their values.
            CreateParameter(out m_ECUPortId, "ECUPortId", typeof(string), "", false);
            CreateParameter(out m_ECUPortRef, "ECUPortRef", typeof(IElement), null, false);
            CreateParameter(out m_ECUId, "ECUId", typeof(string), "", false);
            CreateParameter(out m_ECURef, "ECURef", typeof(IElement), null, false);
            CreateParameter(out m_IsSimulated, "IsSimulated", typeof(bool), false, false);
            CreateParameter(out m_IsMonitored, "IsMonitored", typeof(bool), false, false);
            CreateParameter(out m_SLBlockGeneration, "SLBlockGeneration", typeof(bool), false, true);
            CreateParameter(out m_ReadStatusPort, "ReadStatusPort", typeof(bool), false, true);
            CreateParameter(out m_TaskChainCounterValue, "TaskChainCounterValue", typeof(int), -1, false);
            CreateParameter(out m_CCMembership, "CCMembership", typeof(int), 1, false);
            CreateParameter(out m_RXPayloadLengthPort, "RXPayloadLengthPort", typeof(bool), null, false);
            CreateParameter(out m_GenerateTRCSignalVariable, "GenerateTRCSignalVariable", typeof(bool), false, true);
            CreateParameter(out m_GenerateTRCFrameVariable, "GenerateTRCFrameVariable", typeof(bool), false, true);
            CreateParameter(out m_GenerateTRCPDURawDataVariables, "GenerateTRCPDURawDataVariables", typeof(bool), false, false);
            CreateParameter(out m_GenerateTRCPDUCRCVariables, "GenerateTRCPDUCRCVariables", typeof(bool), false, false);
            CreateParameter(out m_GenerateTRCPDUUpdateBitVariables, "GenerateTRCPDUUpdateBitVariables", typeof(bool), false, false);
            CreateParameter(out m_GenerateTRCPDUReceiveStatusVariables, "GenerateTRCPDUReceiveStatusVariables", typeof(bool), false, true);
            CreateParameter(out m_GenerateTRCSignalValueVariables, "GenerateTRCSignalValueVariables", typeof(bool), false, true);
            CreateParameter(out m_GenerateTRCSignalStatusVariables, "GenerateTRCSignalStatusVariables", typeof(bool), false, true);
        }

        /// <summary>
        /// Under .NET code access security, callers must hold the SerializationFormatter permission
        /// to run this method.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Key names must match those read in the deserialization constructor; a renamed key is
            // silently skipped there for parameters, or throws for the three unconditional list
            // keys.
            info.AddValue("m_HILCommunicationTask", m_HILCommunicationTask);
            info.AddValue("m_HILFrame", m_HILFrame);
            info.AddValue("m_HILSignalInstance", m_HILSignalInstance);
            info.AddValue("m_HILLPDU", m_HILLPDU);

            // Only the parameter values are stored, not the IParameter objects; the constructor
            // rebuilds the objects and reapplies these values.
            info.AddValue("m_ECUPortId", m_ECUPortId.Value);
            info.AddValue("m_ECUId", m_ECUId.Value);
            info.AddValue("m_IsSimulated", m_IsSimulated.Value);
            info.AddValue("m_IsMonitored", m_IsMonitored.Value);
            info.AddValue("m_SLBlockGeneration", m_SLBlockGeneration.Value);
            // Each "RW" key stores the parameter's Configurable flag next to its value.
            info.AddValue("m_SLBlockGenerationRW", m_SLBlockGeneration.Configurable);
            info.AddValue("m_ReadStatusPort", m_ReadStatusPort.Value);
            info.AddValue("m_ReadStatusPortRW", m_ReadStatusPort.Configurable);
            info.AddValue("m_TaskChainCounterValue", m_TaskChainCounterValue.Value);
            info.AddValue("m_CCMembership", m_CCMembership.Value);
            info.AddValue("m_RXPayloadLengthPort", m_RXPayloadLengthPort.Value);
            info.AddValue("m_RXPayloadLengthPortRW", m_RXPayloadLengthPort.Configurable);
            info.AddValue("m_GenerateTRCSignalVariable", m_GenerateTRCSignalVariable.Value);
            info.AddValue("m_GenerateTRCSignalVariableRW", m_GenerateTRCSignalVariable.Configurable);
            info.AddValue("m_GenerateTRCFrameVariable", m_GenerateTRCFrameVariable.Value);
            info.AddValue("m_GenerateTRCFrameVariableRW", m_GenerateTRCFrameVariable.Configurable);
            info.AddValue("m_GenerateTRCPDURawDataVariables", m_GenerateTRCPDURawDataVariables.Value);
            info.AddValue("m_GenerateTRCPDURawDataVariablesRW", m_GenerateTRCPDURawDataVariables.Configurable);
            info.AddValue("m_GenerateTRCPDUCRCVariables", m_GenerateTRCPDUCRCVariables.Value);
            info.AddValue("m_GenerateTRCPDUCRCVariablesRW", m_GenerateTRCPDUCRCVariables.Configurable);
            info.AddValue("m_GenerateTRCPDUUpdateBitVariables", m_GenerateTRCPDUUpdateBitVariables.Value);
            info.AddValue("m_GenerateTRCPDUUpdateBitVariablesRW", m_GenerateTRCPDUUpdateBitVariables.Configurable);
            info.AddValue("m_GenerateTRCPDUReceiveStatusVariables", m_GenerateTRCPDUReceiveStatusVariables.Value);
            info.AddValue("m_GenerateTRCPDUReceiveStatusVariablesRW", m_GenerateTRCPDUReceiveStatusVariables.Configurable);
            info.AddValue("m_GenerateTRCSignalValueVariables", m_GenerateTRCSignalValueVariables.Value);
            info.AddValue("m_GenerateTRCSignalValueVariablesRW", m_GenerateTRCSignalValueVariables.Configurable);
            info.AddValue("m_GenerateTRCSignalStatusVariables", m_GenerateTRCSignalStatusVariables.Value);
            info.AddValue("m_GenerateTRCSignalStatusVariablesRW", m_GenerateTRCSignalStatusVariables.Configurable);
            // The base class adds its own entries after this class's keys.
            base.GetObjectData(info, context);
        }
        #region "IElement members"
        /// <summary>
        /// Gets IElement implementers of child classes.
        /// </summary>
        /// <param name="childType">Type of child classes.</param>
        public override IList<IElement> GetChildren(EElementType childType)
        {
            // Only the three HIL child types are accepted; any other type throws
            // IncorrectElementTypeException instead of returning an empty list.
            switch (childType)
            {
                case EElementType.HILFrame:
                    return this.m_HILFrame;
                case EElementType.HILSignalInstance:
                    return this.m_HILSignalInstance;
                case EElementType.HILLPDU:
                    return this.m_HILLPDU;
                default:
                    throw new IncorrectElementTypeException(childType);
            }
        }

        /// <summary>
        /// Gets IElement implementers of parent classes.
        /// </summary>
        /// <param name="parentType">Type of parent classes.</param>
        public override IList<IElement> GetParents(EElementType parentType)
        {
            switch (parentType)
            {
                case EElementType.ECU:
                    // The ECU list is the inherited m_ECU field, which this class never changes
                    // directly.
                    return this.m_ECU;
                case EElementType.HILCommunicationTask:
                    return this.m_HILCommunicationTask;
                default:
                    throw new IncorrectElementTypeException(parentType);
            }
        }

        /// <summary>
        /// Register child classes, which were created later instantiates.
        /// This method is necessary because of limited C# generics.
        /// </summary>
        /// <param name="childElement">Child.</param>
        public override void RegisterChild(IElementSuperUser childElement)
        {
            // The concrete list is chosen by the child's Type, so a child must report one of the
            // three HIL child types.
            IElement element = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.HILFrame:
                    // No duplicate check is made here; registering the same child twice adds it
                    // twice to a List.
                    this.m_HILFrame.Add(element);
                    break;
                case EElementType.HILSignalInstance:
                    this.m_HILSignalInstance.Add(element);
                    break;
                case EElementType.HILLPDU:
                    this.m_HILLPDU.Add(element);
                    break;
                default:
                    // An unsupported type throws before base.RegisterChild runs, so the base class
                    // is not told about it.
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }
            // The base call comes after the local list is updated, so both views agree once this
            // method returns.
            base.RegisterChild(childElement);
        }

        /// <summary>
        /// Unregister child classes, which were created later instantiates.
        /// This method is necessary because of limited C# generics.
        /// </summary>
        /// <param name="childElement">Child</param>
        public override void UnregisterChild(IElementSuperUser childElement)
        {
            IElement element = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.HILFrame:
                    // Remove drops the first matching entry and does nothing if the element is
                    // absent.
                    this.m_HILFrame.Remove(element);
                    break;
                case EElementType.HILSignalInstance:
                    this.m_HILSignalInstance.Remove(element);
                    break;
                case EElementType.HILLPDU:
                    this.m_HILLPDU.Remove(element);
                    break;
                default:
                    // An unsupported type throws before the base call, leaving both this element
                    // and the base state unchanged.
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }
            base.UnregisterChild(childElement);
        }

        /// <summary>
        /// Register parent classes, which were created later instantiates.
        /// This method is necessary because of limited C# generics.
        /// </summary>
        /// <param name="parentElement">Parent.</param>
        public override void RegisterParent(IElementSuperUser parentElement)
        {
            IElement element = parentElement as IElement;
            switch (parentElement.Type)
            {
                // ECU is accepted but not stored here; base.RegisterParent below is left to record
                // it.
                case EElementType.ECU:
                    break;
                case EElementType.HILCommunicationTask:
                    // Adds to the list that GetParents(HILCommunicationTask) returns and that
                    // RebuildInterconnections re-links.
                    this.m_HILCommunicationTask.Add(element);
                    break;
                default:
                    // Any parent type other than ECU or HILCommunicationTask is rejected before
                    // the base class sees it.
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.RegisterParent(parentElement);
        }

        /// <summary>
        /// Unregister parent classes, which were created later instantiates.
        /// This method is necessary because of limited C# generics.
        /// </summary>
        /// <param name="parentElement">Parent.</param>
        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            IElement element = parentElement as IElement;
            switch (parentElement.Type)
            {
                // ECU removal is passed on to the base class only, matching RegisterParent.
                case EElementType.ECU:
                    break;
                case EElementType.HILCommunicationTask:
                    // Removes the first matching task; unregistering a task that is not in the
                    // list does nothing here.
                    this.m_HILCommunicationTask.Remove(element);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            // Runs only for the two accepted parent types, after the local list has been updated.
            base.UnregisterParent(parentElement);
        }
        #endregion
    }
}
