using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    /// <summary>
    /// The class of the signal coding of the ECU corresponding to the FibexElement CODED-TYPE.
    /// </summary>
    internal class ECUCoding : Element
    {
        #region InstanceFields

        /// <summary>
        /// CodedDataType.
        /// </summary>
        private IParameter m_CodedDataType;

        /// <summary>
        /// CodedBitLength.
        /// </summary>
        private IParameter m_CodedBitLength;

        /// <summary>
        /// PhysicalDatatype.
        /// </summary>
        private IParameter m_PhysicalDataType;

        /// <summary>
        /// IsPhysicalDataTypeUsable.
        /// </summary>
        private IParameter m_IsPhysicalDataTypeUsable;

        /// <summary>
        /// UnitDisplayName.
        /// </summary>
        private IParameter m_UnitDisplayName;

        /// <summary>
        /// CodedToPhysConversionType.
        /// </summary>
        private IParameter m_CodedToPhysConversionType;

        /// <summary>
        /// PhysicalInvalidValue.
        /// </summary>
        private IParameter m_PhysInvalidValue;

        /// <summary>
        /// CodedInvalidValue.
        /// </summary>
        private IParameter m_CodedInvalidValue;

        /// <summary>
        /// CalculatedCodedInvalidValue.
        /// </summary>
        private IParameter m_CalculatedCodedInvalidValue;

        /// <summary>
        /// PhysicalMinValue.
        /// </summary>
        private IParameter m_PhysicalMinValue;

        /// <summary>
        /// PhysicalMinValueIntervalType.
        /// </summary>
        private IParameter m_PhysicalMinValueIntervalType;

        /// <summary>
        /// PhysicalMaxValue.
        /// </summary>
        private IParameter m_PhysicalMaxValue;

        /// <summary>
        /// PhysicalMaxValueIntervalType.
        /// </summary>
        private IParameter m_PhysicalMaxValueIntervalType;

        /// <summary>
        /// CodedMinValue.
        /// </summary>
        private IParameter m_CodedMinValue;

        /// <summary>
        /// CodedMinValueIntervalType.
        /// </summary>
        private IParameter m_CodedMinValueIntervalType;

        /// <summary>
        /// CodedMaxValueIntervalType.
        /// </summary>
        private IParameter m_CodedMaxValueIntervalType;

        /// <summary>
        /// CodedMaxValue.
        /// </summary>
        private IParameter m_CodedMaxValue;

        /// <summary>
        /// N0.
        /// </summary>
        private IParameter m_N0;

        /// <summary>
        /// N1.
        /// </summary>
        private IParameter m_N1;

        /// <summary>
        /// InvalidValueCorrectness.
        /// </summary>
        private IParameter m_InvalidValueCorrectness;

        /// <summary>
        /// The field to cache whether the PhysicalDataType is deduced from the CodedDataType.
        /// </summary>
        private IParameter m_IsPhysicalDataTypeDeduced;
        
        /// <summary>
        /// The field to cache whether the physical min and max values are deduced.
        /// </summary>
        private IParameter m_ArePhysicalMinMaxValuesDeduced;

        /// <summary>
        /// Collection for the elements ECUSignal that are parents of the ECUCoding element.
        /// </summary>
        /// <remarks>
        /// One ECUCoding can be referenced by multiple ECUSignal.
        /// Here the collection contains all the registered ECUSignal.
        /// </remarks>
        private IList<IElement> m_ECUSignal;
        #endregion InstanceFields

        #region Constructors

        /// <summary>
        /// Constructor of the object ECUCoding.
        /// </summary>
        /// <param name="id">Id of the element.</param>
        /// <param name="sendMessage">The associated SendMessage handler.</param>
        /// <remarks>
        /// The ECUCoding.Type returns EElementType.ECUCoding.
        /// The ECUCoding doesn't have children, so GetChildren will always throw an exception.
        /// </remarks>
        public ECUCoding(string id, SendMessage sendMessage) : base(id, sendMessage)
        {
            // The type must be set before any parameter exists, because GetParents and
            // RegisterParent switch on element types, and callers identify this element through
            // its Type.
            m_Type = EElementType.ECUCoding;
            // The parent list must exist before any RegisterParent call. It starts empty, so
            // GetParents(ECUSignal) returns an empty list rather than null until a signal
            // registers.
            m_ECUSignal = new List<IElement>();
            // CreateParameters depends on m_SendMessage, which the base constructor has already
            // set.
            CreateParameters();
        }

        /// <summary>
        /// Creates the parameters of the ECUCoding.
        /// </summary>
        protected void CreateParameters()
        {
            //Create the CodedDataType
            m_CodedDataType = new Parameter("CodedDataType", typeof(EDataTypes), null, false,m_SendMessage);
            // Parameters are keyed by their Id. Each name below appears only once, so every key in
            // the collection is distinct.
            m_ParametersCollection.Add(m_CodedDataType.Id, m_CodedDataType);

            //Create the CodedBitLength
            m_CodedBitLength = new Parameter("CodedBitLength", typeof(UInt32), null, false,m_SendMessage);
            m_ParametersCollection.Add(m_CodedBitLength.Id, m_CodedBitLength);

            //Create PhysicalDataType
            m_PhysicalDataType = new Parameter("PhysicalDataType", typeof(EDataTypes), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_PhysicalDataType.Id, m_PhysicalDataType);

            //Create IsPhysicalDataTypeUsable
            m_IsPhysicalDataTypeUsable = new Parameter("IsPhysicalDataTypeUsable", typeof(bool), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_IsPhysicalDataTypeUsable.Id, m_IsPhysicalDataTypeUsable);

            //Create UnitDisplayName
            m_UnitDisplayName = new Parameter("UnitDisplayName", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_UnitDisplayName.Id, m_UnitDisplayName);

            //Create CodedToPhysConversionType
            m_CodedToPhysConversionType = new Parameter("CodedToPhysConversionType", typeof(ECodedToPhysConversionType), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_CodedToPhysConversionType.Id, m_CodedToPhysConversionType);

            //Create PhysicalInvalidValue
            m_PhysInvalidValue = new Parameter("PhysInvalidValue", typeof(string), null, false, m_SendMessage);
            // The invalid, min, max, N0 and N1 values are kept as strings, so one parameter can
            // hold a value of any EDataTypes type. Parsing is left to whoever reads them.
            m_ParametersCollection.Add(m_PhysInvalidValue.Id, m_PhysInvalidValue);

            //Create CodedInvalidValue
            m_CodedInvalidValue = new Parameter("CodedInvalidValue", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_CodedInvalidValue.Id, m_CodedInvalidValue);

            //Create CalculatedCodedInvalidValue
            m_CalculatedCodedInvalidValue = new Parameter("CalculatedCodedInvalidValue", typeof(string), null, false, m_SendMessage);
            // The calculated coded invalid value is a separate parameter from CodedInvalidValue,
            // so a configured value and a derived value can both be stored.
            m_ParametersCollection.Add(m_CalculatedCodedInvalidValue.Id, m_CalculatedCodedInvalidValue);

            //Create PhysicalMinValue
            m_PhysicalMinValue = new Parameter("PhysicalMinValue", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_PhysicalMinValue.Id, m_PhysicalMinValue);

            //Create PhysicalMaxValue
            m_PhysicalMaxValue = new Parameter("PhysicalMaxValue", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_PhysicalMaxValue.Id, m_PhysicalMaxValue);

            //Create PhysicalMinValueIntervalType
            m_PhysicalMinValueIntervalType = new Parameter("PhysicalMinValueIntervalType", typeof(EIntervalType), null, false, m_SendMessage);
            // Each bound has its own interval-type parameter, so the min and max limits can be
            // inclusive or exclusive independently.
            m_ParametersCollection.Add(m_PhysicalMinValueIntervalType.Id, m_PhysicalMinValueIntervalType);

            //Create PhysicalMaxValueIntervalType
            m_PhysicalMaxValueIntervalType = new Parameter("PhysicalMaxValueIntervalType", typeof(EIntervalType), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_PhysicalMaxValueIntervalType.Id, m_PhysicalMaxValueIntervalType);

            //Create CodedMinValue
            m_CodedMinValue = new Parameter("CodedMinValue", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_CodedMinValue.Id, m_CodedMinValue);

            //Create CodedMaxValue
            m_CodedMaxValue = new Parameter("CodedMaxValue", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_CodedMaxValue.Id, m_CodedMaxValue);

            //Create CodedMinValueIntervalType
            m_CodedMinValueIntervalType = new Parameter("CodedMinValueIntervalType", typeof(EIntervalType), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_CodedMinValueIntervalType.Id, m_CodedMinValueIntervalType);

            //Create CodedMaxValueIntervalType
            m_CodedMaxValueIntervalType= new Parameter("CodedMaxValueIntervalType", typeof(EIntervalType), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_CodedMaxValueIntervalType.Id, m_CodedMaxValueIntervalType);

            //Create N0
            m_N0 = new Parameter("N0", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_N0.Id, m_N0);

            //Create N1
            m_N1 = new Parameter("N1", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_N1.Id, m_N1);

            //Create InvalidValueCorrectness
            m_InvalidValueCorrectness = new Parameter("InvalidValueCorrectness", typeof(bool), null, false, m_SendMessage);
            // Like the others above, InvalidValueCorrectness starts as null, not false, so "not
            // evaluated" can be told apart from "false".
            m_ParametersCollection.Add(m_InvalidValueCorrectness.Id, m_InvalidValueCorrectness);
               
            //Create IsPhysicalDataTypeDeduced
            m_IsPhysicalDataTypeDeduced = new Parameter("IsPhysicalDataTypeDeduced", typeof(bool), false, false, m_SendMessage);
            // Unlike the other parameters, the two "deduced" flags start as false rather than
            // null, so a reader can treat them as plain booleans without a null check.
            m_ParametersCollection.Add(m_IsPhysicalDataTypeDeduced.Id, m_IsPhysicalDataTypeDeduced);

            //Create ArePhysicalMinMaxValuesDeduced
            m_ArePhysicalMinMaxValuesDeduced = new Parameter("ArePhysicalMinMaxValuesDeduced", typeof(bool), false, false, m_SendMessage);
            // This flag marks whether PhysicalMinValue and PhysicalMaxValue are set directly or
            // derived.
            m_ParametersCollection.Add(m_ArePhysicalMinMaxValuesDeduced.Id, m_ArePhysicalMinMaxValuesDeduced);
        }
        #endregion Constructors

        #region ImplementationIElement
        /// <summary>
        /// Returns a list of the children of the ECUCoding.
        /// </summary>
        /// <param name="childType">Type of which the child must be.</param>
        /// <returns>Returns a list of the children of the ECUCoding.</returns>
        /// <remarks>
        /// The method will always throw an exception, because there are no children.
        /// </remarks>
        public override IList<IElement> GetChildren(EElementType childType)
        {
            // An ECUCoding is always a leaf, so any child type, including ECUSignal, is rejected
            // with an exception.
            throw new IncorrectElementTypeException(childType);
        }

        /// <summary>
        /// Returns a list of the parents of the ECUCoding.
        /// </summary>
        /// <param name="parentType">Type of which the parent must be.</param>
        /// <returns>Returns a list of the parents of the ECUCoding.</returns>
        public override IList<IElement> GetParents(EElementType parentType)
        {
            IList<IElement> elementsList;
            switch (parentType)
            {
                case EElementType.ECUSignal:
                    // The internal list itself is returned, not a copy. Changing it from outside
                    // changes which signals are registered here.
                    elementsList = m_ECUSignal;
                    break;
                default:
                    // ECUSignal is the only parent type an ECUCoding accepts. Any other type
                    // throws instead of returning an empty list.
                    throw new IncorrectElementTypeException(parentType);
            }
            return elementsList;
        }
        #endregion ImplementationIElement

        #region ImplementationIElementSuperUser
        /// <summary>
        /// Registers a child element in the ECUCoding.
        /// </summary>
        /// <param name="childElement">Child element that is registered in the ECUCoding.</param>
        /// <remarks>ECUCoding doesn't have children, so the operation will always throw an exception.</remarks>
        public override void RegisterChild(IElementSuperUser childElement)
        {
            // Registering any child throws, so an ECUCoding never gains children. This matches
            // GetChildren.
            throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
        }

        /// <summary>
        /// Unregisters a child element from the ECUCoding.
        /// </summary>
        /// <param name="childElement">Child element that is unregistered from the ECUCoding.</param>
        /// <remarks>ECUCoding doesn't have children, so the operation will always throw an exception.</remarks>
        public override void UnregisterChild(IElementSuperUser childElement)
        {
            throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
        }

        /// <summary>
        /// Registers a parent element in the ECUCoding.
        /// </summary>
        /// <param name="parentElement">Parent element that is registered in the ECUCoding.</param>
        public override void RegisterParent(IElementSuperUser parentElement)
        {
            IElement element = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.ECUSignal:
                    // Nothing checks for duplicates. Registering the same signal twice puts it in
                    // the list twice, so it needs two unregister calls to be removed.
                    m_ECUSignal.Add(element);
                    break;
                default:
                    // A parent of the wrong type throws here, before base.RegisterParent, so the
                    // base class never records a parent this class rejected.
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);

            }
            // The base registration runs only after the local list has been updated, so the two
            // stay in step when the type is valid.
            base.RegisterParent(parentElement);
        }

        /// <summary>
        /// Unregisters a parent element from the ECUCoding.
        /// </summary>
        /// <param name="parentElement">Parent element that is unregistered from the ECUCoding.</param>
        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            IElement element = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.ECUSignal:
                    // List.Remove drops only the first matching entry. If the signal was never
                    // registered, it does nothing and does not throw.
                    m_ECUSignal.Remove(element);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);

            }
            // The base unregistration runs only for an accepted parent type, the same order used
            // in RegisterParent.
            base.UnregisterParent(parentElement);
        }
        #endregion ImplementationIElementSuperUser
    }
}
