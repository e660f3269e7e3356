/*
 * Models an element of type ECULPDU with a fixed set of typed parameters and four link lists: two
 * for children (ECUFrame, ECUAbsolutelyScheduledTiming) and two for parents (InPort, OutPort). The
 * constructor sets the type, creates the lists and then the parameters. Each Register or
 * Unregister override picks a list by the argument's Type, changes it and then hands the argument
 * to the Element base class. The Get methods return those same lists, so a read sees every
 * registration at once.
 */
using System;
using System.Collections.Generic;
using torneTec.FlexRayMM.MessageManager.Interfaces;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    internal class ECULPDU : Element
    {
        #region Data members
        /// <summary>
        /// Language-tagged name and description strings, kept protected so that derived classes can
        /// reach them directly.
        /// </summary>
        protected IParameter m_LongNameEn; 
        protected IParameter m_LongNameDe; 
        protected IParameter m_DescriptionEn; 
        protected IParameter m_DescriptionDe; 
        /// <summary>
        /// Each of these is built in CreateParameters with a null default and also stored in
        /// m_ParametersCollection, so the field and the collection entry are the same object.
        /// </summary>
        private IParameter m_SlotId; 
        private IParameter m_Offset; 
        private IParameter m_PayloadLength; 
        private IParameter m_BaseCycle; 
        private IParameter m_CycleRepetition; 
        private IParameter m_IsDynamicFlexRayFrame; 

        /// <summary>
        /// These lists change only in the Register and Unregister overrides below. List.Add keeps
        /// duplicates, so an element registered twice appears twice.
        /// </summary>
        private IList<IElement> m_ECUFrame; 
        private IList<IElement> m_ECUAbsolutelyScheduledTiming;
        private IList<IElement> m_InPort;
        private IList<IElement> m_OutPort;

        #region ASAM
        private IParameter m_FrameContentType; 
        #endregion
        #endregion
  
        #region Constructors
        public ECULPDU(string id, SendMessage sendMessage) : base(id, sendMessage)
        {
            m_Type = EElementType.ECULPDU;

            m_ECUFrame = new List<IElement>();
            m_ECUAbsolutelyScheduledTiming = new List<IElement>();
            m_InPort = new List<IElement>();
            m_OutPort = new List<IElement>();

            // CreateParameters uses m_SendMessage and m_ParametersCollection, which this class
            // never assigns, so it depends on the base constructor having run first.
            CreateParameters();
        }

        /// <summary>
        /// Creates eleven parameters, each with a null default, and adds each one to
        /// m_ParametersCollection under its Id. A second call would add the same Ids again.
        /// </summary>
        protected void CreateParameters()
        {
            m_LongNameEn = new Parameter("LongNameEn", typeof(String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_LongNameEn.Id, m_LongNameEn);

            m_LongNameDe = new Parameter("LongNameDe", typeof(String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_LongNameDe.Id, m_LongNameDe);           

            m_DescriptionEn = new Parameter("DescriptionEn", typeof(String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DescriptionEn.Id, m_DescriptionEn);

            m_DescriptionDe = new Parameter("DescriptionDe", typeof(String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DescriptionDe.Id, m_DescriptionDe);

            // PayloadLength, SlotId, BaseCycle and CycleRepetition are signed Int32. Offset below
            // is UInt32, so it cannot hold a negative value.
            m_PayloadLength = new Parameter("PayloadLength", typeof(Int32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_PayloadLength.Id, m_PayloadLength);

            m_SlotId = new Parameter("SlotId", typeof(Int32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_SlotId.Id, m_SlotId);

            m_Offset = new Parameter("Offset", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_Offset.Id, m_Offset);

            m_BaseCycle = new Parameter("BaseCycle", typeof(Int32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_BaseCycle.Id, m_BaseCycle);

            m_CycleRepetition = new Parameter("CycleRepetition", typeof(Int32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_CycleRepetition.Id, m_CycleRepetition);

            m_IsDynamicFlexRayFrame = new Parameter("IsDynamicFlexRayFrame", typeof(Boolean), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_IsDynamicFlexRayFrame.Id, m_IsDynamicFlexRayFrame);


            m_FrameContentType = new Parameter("FrameContentType", typeof(EFrameContentType), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_FrameContentType.Id, m_FrameContentType);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Returns the stored list itself, not a copy, so changes made through the result alter
        /// this element's links without going through RegisterChild. An unsupported type throws
        /// instead of yielding an empty list.
        /// </summary>
        public override IList<IElement> GetChildren(EElementType childType)
        {
            switch (childType)
            {
                case EElementType.ECUFrame:
                    return m_ECUFrame;
                case EElementType.ECUAbsolutelyScheduledTiming:
                    return m_ECUAbsolutelyScheduledTiming;
                default:
                    throw new IncorrectElementTypeException(childType);
            }
        }

        public override IList<IElement> GetParents(EElementType parentType)
        {
            switch (parentType)
            {
                case EElementType.InPort:
                    return m_InPort;
                case EElementType.OutPort:
                    return m_OutPort;
                default:
                    throw new IncorrectElementTypeException(parentType);
            }
        }

        #endregion

        #region RegisterChild UnregisterChild RegisterParent UnregisterParent methods
        /// <summary>
        /// The child goes into the list that matches its Type, and only then is base.RegisterChild
        /// called. An unsupported type throws before the base call, so the base never records it.
        /// </summary>
        public override void RegisterChild(IElementSuperUser childElement)
        {
            IElement childObject = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.ECUFrame:
                    m_ECUFrame.Add(childObject);
                    break;
                case EElementType.ECUAbsolutelyScheduledTiming:
                    m_ECUAbsolutelyScheduledTiming.Add(childObject);
                    break;
                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }
            base.RegisterChild(childElement);
        }

        /// <summary>
        /// List.Remove takes out only the first match and returns false, without throwing, for a
        /// child that was never added. In that case base.UnregisterChild is still called.
        /// </summary>
        public override void UnregisterChild(IElementSuperUser childElement)
        {
            IElement childObject = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.ECUFrame:
                    m_ECUFrame.Remove(childObject);
                    break;
                case EElementType.ECUAbsolutelyScheduledTiming:
                    m_ECUAbsolutelyScheduledTiming.Remove(childObject);
                    break;
                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }
            base.UnregisterChild(childElement);
        }

        /// <summary>
        /// Example: an OutPort is appended to m_OutPort and then passed to the base. An ECUFrame
        /// throws here, because that type is accepted only as a child.
        /// </summary>
        public override void RegisterParent(IElementSuperUser parentElement)
        {
            IElement parentObject = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.InPort:
                    m_InPort.Add(parentObject);
                    break;
                case EElementType.OutPort:
                    m_OutPort.Add(parentObject);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.RegisterParent(parentElement);
        }

        /// <summary>
        /// An element registered twice needs two calls before it is gone from its list.
        /// </summary>
        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            IElement parentObject = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.InPort:
                    m_InPort.Remove(parentObject);
                    break;
                case EElementType.OutPort:
                    m_OutPort.Remove(parentObject);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.UnregisterParent(parentElement);
        }

        #endregion

    }
}
