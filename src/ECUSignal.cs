/*
 * Holds the texts, coded default value, sending behavior and calculation-method parameters of a
 * signal, together with three link lists. The constructor sets the type, creates the lists and
 * then builds the parameters. The Register and Unregister overrides choose a list by the
 * argument's Type, change it and then defer to the Element base class. GetChildren and GetParents
 * hand out those same lists. ECUSignalInstance accepts ECUSignal as a parent kind, which mirrors
 * the ECUSignalInstance child kind accepted here.
 */
using System;
using System.Collections.Generic;
using torneTec.FlexRayMM.MessageManager.Interfaces;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    /// <summary>
    /// Signal definition owned by the root, with ECUCoding and ECUSignalInstance children.
    /// Every other link kind throws IncorrectElementTypeException.
    /// </summary>
    internal class ECUSignal : Element
    {
        #region Data members
        protected IParameter m_LongNameEn;      
        protected IParameter m_LongNameDe;      
        protected IParameter m_DescriptionEn;   
        protected IParameter m_DescriptionDe;   
        /// <summary>
        /// CodedDefaultValue is a Double, while Clamp15Off is kept as a String.
        /// </summary>
        protected IParameter m_CodedDefaultValue;      
        protected IParameter m_Clamp15Off;      
        protected IParameter m_ECUSendingBehavior;     
         #region ASAM
        protected IParameter m_SignalType;              
        protected IParameter m_SignalCalculationMethod;      
        protected IParameter m_SignalCalculationMethodAttributes; 
        #endregion

        /// <summary>
        /// These fields have no access modifier, so they are private. They change only through the
        /// Register and Unregister overrides.
        /// </summary>
        IList<IElement> m_Root;
        IList<IElement> m_ECUSignalInstance;
        IList<IElement> m_ECUCoding;
        #endregion
        
        #region Constructor

        public ECUSignal(string id, SendMessage sendMessage) : base(id, sendMessage)
        {
            m_Type = EElementType.ECUSignal;

            // A capacity of 1 only sizes the first allocation, because List grows as needed.
            // m_ECUCoding can therefore also hold more than one child.
            m_Root = new List<IElement>(1);
            m_ECUCoding = new List<IElement>(1);
            m_ECUSignalInstance = new List<IElement>();  

            // m_SendMessage and m_ParametersCollection come from the base constructor, which runs
            // before this call.
            CreateParameters();

        }

        /// <summary>
        /// Builds ten parameters and adds each to m_ParametersCollection under its Id. All of them
        /// start at null except the two dictionary-typed ones.
        /// </summary>
        protected void CreateParameters()
        {
            m_LongNameEn = new Parameter("LongNameEn", typeof (System.String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_LongNameEn.Id, m_LongNameEn);

            m_LongNameDe = new Parameter("LongNameDe", typeof(System.String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_LongNameDe.Id, m_LongNameDe);

            m_DescriptionEn = new Parameter("DescriptionEn", typeof(System.String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DescriptionEn.Id, m_DescriptionEn);

            m_DescriptionDe = new Parameter("DescriptionDe", typeof(System.String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DescriptionDe.Id, m_DescriptionDe);


            m_CodedDefaultValue = new Parameter("CodedDefaultValue", typeof(Double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_CodedDefaultValue.Id, m_CodedDefaultValue);

            m_Clamp15Off = new Parameter("Clamp15Off", typeof(System.String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_Clamp15Off.Id, m_Clamp15Off);

            // A new empty dictionary is created for each signal, so two signals start with
            // separate maps from system state to sending behavior instead of one shared map.
            m_ECUSendingBehavior = new Parameter("ECUSendingBehavior", typeof(IDictionary<ESystemState, EECUSendingBehavior>), new Dictionary<ESystemState, EECUSendingBehavior>(), false, m_SendMessage);
            m_ParametersCollection.Add(m_ECUSendingBehavior.Id, m_ECUSendingBehavior);

            #region ASAM
            m_SignalType = new Parameter("SignalType", typeof(ESignalType), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_SignalType.Id, m_SignalType);

            m_SignalCalculationMethod = new Parameter("SignalCalculationMethod", typeof(System.String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_SignalCalculationMethod.Id, m_SignalCalculationMethod);

            // Also gets its own empty string-to-string dictionary as its default rather than null.
            m_SignalCalculationMethodAttributes = new Parameter("SignalCalculationMethodAttributes", typeof(IDictionary<String, String>), new Dictionary<String, String>(), false, m_SendMessage);
            m_ParametersCollection.Add(m_SignalCalculationMethodAttributes.Id, m_SignalCalculationMethodAttributes);       
            #endregion
        }
        #endregion


        #region Public methods

        /// <summary>
        /// Returns the live list, so changes a caller makes through it bypass RegisterChild. Any
        /// type other than ECUCoding or ECUSignalInstance throws.
        /// </summary>
        public override IList<IElement> GetChildren(EElementType childType)
        {
            switch (childType)
            {
                case EElementType.ECUCoding:
                    return m_ECUCoding;
                case EElementType.ECUSignalInstance:
                    return m_ECUSignalInstance;

                default:
                    throw new IncorrectElementTypeException(childType);
            }
        }
        /// <summary>
        /// The root is the only accepted parent kind, and its links are stored in m_Root.
        /// </summary>
        public override IList<IElement> GetParents(EElementType parentType)
        {
            switch (parentType)
            {
                case EElementType.Root:
                    return m_Root;
                default:
                    throw new IncorrectElementTypeException(parentType);
            }
        }
        #endregion

        #region RegisterChild UnregisterChild RegisterParent UnregisterParent methods
        /// <summary>
        /// Example: an ECUSignalInstance lands in m_ECUSignalInstance and only then reaches
        /// base.RegisterChild. A Root passed here throws, because Root is accepted only as a
        /// parent.
        /// </summary>
        public override void RegisterChild(IElementSuperUser childElement)
        {
            IElement childObject = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.ECUCoding:
                    m_ECUCoding.Add(childObject);
                    break;
                case EElementType.ECUSignalInstance:
                    m_ECUSignalInstance.Add(childObject);
                    break;

                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }
            base.RegisterChild(childElement);
        }

        /// <summary>
        /// List.Remove drops only the first occurrence and does not throw for a child it doesn't
        /// hold, so the base is still called in that case.
        /// </summary>
        public override void UnregisterChild(IElementSuperUser childElement)
        {
            IElement childObject = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.ECUCoding:
                    m_ECUCoding.Remove(childObject);
                    break;
                case EElementType.ECUSignalInstance:
                    m_ECUSignalInstance.Remove(childObject);
                    break;
                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }
            base.UnregisterChild(childElement);
        }
 
        /// <summary>
        /// Nothing here stops several root parents from being added, despite the capacity of 1.
        /// </summary>
        public override void RegisterParent(IElementSuperUser parentElement)
        {
            IElement parentObject = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.Root:
                    m_Root.Add(parentObject);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.RegisterParent(parentElement);
        }

        /// <summary>
        /// Removing a root that was never added leaves m_Root unchanged and still calls
        /// base.UnregisterParent. Any other parent type throws before the base is reached.
        /// </summary>
        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            IElement parentObject = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.Root:
                    m_Root.Remove(parentObject);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.UnregisterParent(parentElement);
        }

        #endregion

    }
}
