/*
 * Models one frame element of the FlexRay data model as a node with typed parameters and typed
 * relationship lists. The constructor sets the element type, creates seven empty relationship
 * lists and then registers twenty-four parameters, so each parameter exists under its Id from
 * construction onward. Multiplexers, signal instances and absolutely scheduled timings are kept as
 * children, while in-ports, out-ports, channels and LPDUs are kept as parents. The
 * Register/Unregister overrides file an element into a list chosen by its Type and only then pass
 * it to the Element base, and the Get overrides hand out those same lists.
 */
using System;
using System.Collections.Generic;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces;
using torneTec.FlexRayMM.ProjectManager.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    /// <summary>
    /// An element whose relationship lists are kept per related type; lists are changed by the
    /// Register/Unregister overrides below or through the lists returned by GetChildren and
    /// GetParents.
    /// </summary>
    class ECUFrame : Element
    {
        #region ECUFrame specific members

        /// <summary>
        /// The four text parameters are protected, so a derived class can reach them directly; the
        /// remaining parameters are private fields here and are otherwise reached through
        /// m_ParametersCollection under their Id.
        /// </summary>
        protected IParameter m_LongNameEn;
        protected IParameter m_LongNameDe;
        protected IParameter m_DescriptionEn;
        protected IParameter m_DescriptionDe;
        IParameter m_FrameContentType;
        IParameter m_PayloadLength;
        IParameter m_SlotId;
        IParameter m_Offset;
        IParameter m_BaseCycle;
        IParameter m_CycleRepetition;
        IParameter m_IsSyncFrame;
        IParameter m_IsStartUpFrame;
        IParameter m_FrameTriggeringType;
        IParameter m_DebounceTimeRange;
        IParameter m_DebounceTimeRangeToleranceRelative;
        IParameter m_DebounceTimeRangeToleranceAbsolute;
        IParameter m_RepeatingTimeRange;
        IParameter m_RepeatingTimeRangeToleranceRelative;
        IParameter m_RepeatingTimeRangeToleranceAbsolute;
        IParameter m_FrameTriggeringId;
        IParameter m_DebounceTimeRangeToleranceMinValue;
        IParameter m_DebounceTimeRangeToleranceMaxValue;
        IParameter m_RepeatingTimeRangeToleranceMinValue;
        IParameter m_RepeatingTimeRangeToleranceMaxValue;
        /// <summary>
        /// Parent lists, one per accepted parent type; the same element can appear twice if it is
        /// registered twice, because List.Add does not check for duplicates.
        /// </summary>
        IList<IElement> m_InPort;
        IList<IElement> m_OutPort;
        IList<IElement> m_Channel;
        /// <summary>
        /// Child lists, one per accepted child type, with the same duplicate behaviour as the
        /// parent lists.
        /// </summary>
        IList<IElement> m_ECUFrameMultiplexer;
        IList<IElement> m_ECUSignalInstance;
        IList<IElement> m_ECUAbsolutelyScheduledTiming;
        IList<IElement> m_ECULPDU;

        #endregion

        /// <summary>
        /// m_Type is set to ECUFrame before any list or parameter is built, and every list exists
        /// before CreateParameters runs.
        /// </summary>
        public ECUFrame(string id, SendMessage sendMessage)
            : base(id, sendMessage)
        {
            m_Type = EElementType.ECUFrame;
            m_ECULPDU = new List<IElement>();
            m_Channel = new List<IElement>();
            m_ECUFrameMultiplexer = new List<IElement>();
            m_ECUSignalInstance = new List<IElement>();
            m_InPort = new List<IElement>();
            m_OutPort = new List<IElement>();
            m_ECUAbsolutelyScheduledTiming = new List<IElement>();
            CreateParameters();
        }

        ///////////////////////////////////////////////////////////////////////////////////
        protected void CreateParameters()
        {
            m_LongNameEn = new Parameter("LongNameEn", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_LongNameEn.Id, m_LongNameEn);
            m_LongNameDe = new Parameter("LongNameDe", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_LongNameDe.Id, m_LongNameDe);
            m_DescriptionEn = new Parameter("DescriptionEn", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DescriptionEn.Id, m_DescriptionEn);
            m_DescriptionDe = new Parameter("DescriptionDe", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DescriptionDe.Id, m_DescriptionDe);

            // Frame layout and scheduling values; note that Offset is declared uint while SlotId,
            // BaseCycle and CycleRepetition are declared int.
            m_FrameContentType = new Parameter("FrameContentType", typeof(EFrameContentType), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_FrameContentType.Id, m_FrameContentType);
            m_PayloadLength = new Parameter("PayloadLength", typeof(int), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_PayloadLength.Id, m_PayloadLength);
            m_SlotId = new Parameter("SlotId", typeof(int), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_SlotId.Id, m_SlotId);
            m_Offset = new Parameter("Offset", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_Offset.Id, m_Offset);
            m_BaseCycle = new Parameter("BaseCycle", typeof(int), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_BaseCycle.Id, m_BaseCycle);
            m_CycleRepetition = new Parameter("CycleRepetition", typeof(int), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_CycleRepetition.Id, m_CycleRepetition);
            m_IsSyncFrame = new Parameter("IsSyncFrame", typeof(bool), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_IsSyncFrame.Id, m_IsSyncFrame);
            m_IsStartUpFrame = new Parameter("IsStartUpFrame", typeof(bool), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_IsStartUpFrame.Id, m_IsStartUpFrame);
            m_FrameTriggeringType = new Parameter("FrameTriggeringType", typeof(EFrameTriggeringType), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_FrameTriggeringType.Id, m_FrameTriggeringType);
            // Debounce and repeating time ranges are doubles, each with relative and absolute
            // tolerance parameters and, further down, min and max value parameters.
            m_DebounceTimeRange = new Parameter("DebounceTimeRange", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DebounceTimeRange.Id, m_DebounceTimeRange);
            m_DebounceTimeRangeToleranceRelative = new Parameter("DebounceTimeRangeToleranceRelative", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DebounceTimeRangeToleranceRelative.Id, m_DebounceTimeRangeToleranceRelative);
            m_DebounceTimeRangeToleranceAbsolute = new Parameter("DebounceTimeRangeToleranceAbsolute", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DebounceTimeRangeToleranceAbsolute.Id, m_DebounceTimeRangeToleranceAbsolute);
            m_RepeatingTimeRange = new Parameter("RepeatingTimeRange", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_RepeatingTimeRange.Id, m_RepeatingTimeRange);
            m_RepeatingTimeRangeToleranceRelative = new Parameter("RepeatingTimeRangeToleranceRelative", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_RepeatingTimeRangeToleranceRelative.Id, m_RepeatingTimeRangeToleranceRelative);
            m_RepeatingTimeRangeToleranceAbsolute = new Parameter("RepeatingTimeRangeToleranceAbsolute", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_RepeatingTimeRangeToleranceAbsolute.Id, m_RepeatingTimeRangeToleranceAbsolute);
            m_FrameTriggeringId = new Parameter("FrameTriggeringId", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_FrameTriggeringId.Id, m_FrameTriggeringId);
            m_DebounceTimeRangeToleranceMinValue = new Parameter("DebounceTimeRangeToleranceMinValue", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DebounceTimeRangeToleranceMinValue.Id, m_DebounceTimeRangeToleranceMinValue);
            m_DebounceTimeRangeToleranceMaxValue = new Parameter("DebounceTimeRangeToleranceMaxValue", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DebounceTimeRangeToleranceMaxValue.Id, m_DebounceTimeRangeToleranceMaxValue);
            m_RepeatingTimeRangeToleranceMinValue = new Parameter("RepeatingTimeRangeToleranceMinValue", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_RepeatingTimeRangeToleranceMinValue.Id, m_RepeatingTimeRangeToleranceMinValue);
            m_RepeatingTimeRangeToleranceMaxValue = new Parameter("RepeatingTimeRangeToleranceMaxValue", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_RepeatingTimeRangeToleranceMaxValue.Id, m_RepeatingTimeRangeToleranceMaxValue);
        }

        ///////////////////////////////////////////////////////////////////////////////////
        public override IList<IElement> GetChildren(EElementType childType)
        {
            switch (childType)
            {
                case EElementType.ECUFrameMultiplexer:
                    return m_ECUFrameMultiplexer;
                case EElementType.ECUSignalInstance:
                    return m_ECUSignalInstance;
                case EElementType.ECUAbsolutelyScheduledTiming:
                    return m_ECUAbsolutelyScheduledTiming;
                default:
                    throw new IncorrectElementTypeException(childType);
            }
        }

        /// <summary>
        /// Mirrors GetChildren for the four parent types; asking for a child type such as
        /// ECUFrameMultiplexer throws IncorrectElementTypeException.
        /// </summary>
        public override IList<IElement> GetParents(EElementType parentType)
        {
            switch (parentType)
            {
                case EElementType.InPort:
                    return m_InPort;
                case EElementType.OutPort:
                    return m_OutPort;
                case EElementType.Channel:
                    return m_Channel;
                case EElementType.ECULPDU:
                    return m_ECULPDU;
                default:
                    throw new IncorrectElementTypeException(parentType);
            }
        }

        /// <summary>
        /// The element is sorted by its Type property, not by its runtime class. An unsupported
        /// type throws before any list is touched and before base.RegisterChild, so the base class
        /// only ever receives the three accepted child types.
        /// </summary>
        public override void RegisterChild(IElementSuperUser childElement)
        {
            IElement childElementAsIElement = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.ECUFrameMultiplexer:
                    m_ECUFrameMultiplexer.Add(childElementAsIElement);
                    break;
                case EElementType.ECUSignalInstance:
                    m_ECUSignalInstance.Add(childElementAsIElement);
                    break;
                case EElementType.ECUAbsolutelyScheduledTiming:
                    m_ECUAbsolutelyScheduledTiming.Add(childElementAsIElement);
                    break;
                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            };
            // Runs after the local list has been updated; if the base call throws, the element
            // stays in the local list.
            base.RegisterChild(childElement);
        }

        /// <summary>
        /// List.Remove deletes only the first matching entry and does nothing when the element is
        /// absent, so unregistering an unknown child of a valid type still reaches
        /// base.UnregisterChild.
        /// </summary>
        public override void UnregisterChild(IElementSuperUser childElement)
        {
            IElement childElementAsIElement = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.ECUFrameMultiplexer:
                    m_ECUFrameMultiplexer.Remove(childElementAsIElement);
                    break;
                case EElementType.ECUSignalInstance:
                    m_ECUSignalInstance.Remove(childElementAsIElement);
                    break;
                case EElementType.ECUAbsolutelyScheduledTiming:
                    m_ECUAbsolutelyScheduledTiming.Remove(childElementAsIElement);
                    break;
                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            };
            base.UnregisterChild(childElement);
        }

        /// <summary>
        /// Registration is one-sided here: this adds the parent to a local list, and nothing in
        /// this method registers this frame as a child of that parent.
        /// </summary>
        public override void RegisterParent(IElementSuperUser parentElement)
        {
            IElement parentElementAsIElement = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.InPort:
                    m_InPort.Add(parentElementAsIElement);
                    break;
                case EElementType.OutPort:
                    m_OutPort.Add(parentElementAsIElement);
                    break;
                case EElementType.Channel:
                    m_Channel.Add(parentElementAsIElement);
                    break;
                case EElementType.ECULPDU:
                    m_ECULPDU.Add(parentElementAsIElement);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            };
            base.RegisterParent(parentElement);
        }

        /// <summary>
        /// Uses the same type check as RegisterParent, so an element whose Type is not a parent
        /// type throws even if it was put into a list through GetParents.
        /// </summary>
        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            IElement parentElementAsIElement = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.InPort:
                    m_InPort.Remove(parentElementAsIElement);
                    break;
                case EElementType.OutPort:
                    m_OutPort.Remove(parentElementAsIElement);
                    break;
                case EElementType.Channel:
                    m_Channel.Remove(parentElementAsIElement);
                    break;
                case EElementType.ECULPDU:
                    m_ECULPDU.Remove(parentElementAsIElement);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            };
            base.UnregisterParent(parentElement);
        }
    }
}
