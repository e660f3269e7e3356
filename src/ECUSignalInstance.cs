/*
 * Models a signal instance as a leaf element: it carries bit-placement parameters and links to
 * parents of five kinds (ECUSignal, ECUFrame, ECUSubFrame, InPort, OutPort), but never to
 * children. The constructor sets the type, creates one list per parent kind and then builds the
 * parameters. RegisterParent and UnregisterParent pick a list by the parent's Type, change it and
 * then call the Element base. GetParents returns the same lists. Every child-related method throws
 * IncorrectElementTypeException, whatever its argument.
 */
using System;
using System.Collections.Generic;
using torneTec.FlexRayMM.MessageManager.Interfaces;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    internal class ECUSignalInstance : Element
    {
        #region Data Members
        /// <summary>
        /// BitPosition is unsigned, while UpdateBitPosition is a signed Int16, so only the latter
        /// can hold a negative value.
        /// </summary>
        private IParameter m_BitPosition;
        private IParameter m_Endianess;
        private IParameter m_UpdateBitPosition;
        private IParameter m_InCycleRepeated;

        /// <summary>
        /// One list per parent kind, each filled only through RegisterParent.
        /// </summary>
        private IList<IElement> m_ECUSignal;
        private IList<IElement> m_ECUSubFrame;
        private IList<IElement> m_ECUFrame;
        private IList<IElement> m_InPort;
        private IList<IElement> m_OutPort;
        #endregion
        #region Constructor
        public ECUSignalInstance(string id, SendMessage sendMessage)
            : base(id, sendMessage)
        {
            m_Type = EElementType.ECUSignalInstance;

            // These capacities only size the first allocation, and nothing in this class limits
            // how many parents of one kind are added.
            m_ECUSignal = new List<IElement>(1);
            m_ECUSubFrame = new List<IElement>(1);
            m_ECUFrame = new List<IElement>(1);
            m_OutPort = new List<IElement>(1);
            m_InPort = new List<IElement>();


            CreateParameters();
        }

        protected void CreateParameters()
        {
            m_BitPosition = new Parameter("BitPosition", typeof(System.UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_BitPosition.Id, m_BitPosition);

            m_Endianess = new Parameter("Endianess", typeof(EEndianessType), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_Endianess.Id, m_Endianess);

            m_UpdateBitPosition = new Parameter("UpdateBitPosition", typeof(System.Int16), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_UpdateBitPosition.Id, m_UpdateBitPosition);

            // This is the only parameter in this class with a non-null default: it starts as
            // false.
            m_InCycleRepeated = new Parameter("InCycleRepeated", typeof(System.Boolean), false, false, m_SendMessage);
            m_ParametersCollection.Add(m_InCycleRepeated.Id, m_InCycleRepeated);
        }
        #endregion
        #region Public methods
        /// <summary>
        /// A leaf has no children, so this throws for every child type instead of returning an
        /// empty list.
        /// </summary>
        public override IList<IElement> GetChildren(EElementType childType)
        {
            throw new IncorrectElementTypeException(childType);
        }

        public override IList<IElement> GetParents(EElementType parentType)
        {
            switch (parentType)
            {
                case EElementType.ECUSignal:
                    return m_ECUSignal;
                case EElementType.ECUFrame:
                    return m_ECUFrame;
                case EElementType.ECUSubFrame:
                    return m_ECUSubFrame;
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
        /// Throws for every child, so no child registration ever reaches the base class. The
        /// argument is read only for its Id and Type.
        /// </summary>
        public override void RegisterChild(IElementSuperUser childElement)
        {
            throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
        }

        public override void UnregisterChild(IElementSuperUser childElement)
        {
            throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
        }



        /// <summary>
        /// Example: an ECUFrame parent is appended to m_ECUFrame and then passed to
        /// base.RegisterParent. An ECULPDU parent throws, since it is not one of the five accepted
        /// kinds.
        /// </summary>
        public override void RegisterParent(IElementSuperUser parentElement)
        {
            IElement parentObject = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.ECUSignal:
                    m_ECUSignal.Add(parentObject);
                    break;
                case EElementType.ECUFrame:
                    m_ECUFrame.Add(parentObject);
                    break;
                case EElementType.ECUSubFrame:
                    m_ECUSubFrame.Add(parentObject);
                    break;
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
        /// List.Remove takes out only the first match and ignores a parent that was never added.
        /// After that the base is called.
        /// </summary>
        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            IElement parentObject = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.ECUSignal:
                    m_ECUSignal.Remove(parentObject);
                    break;
                case EElementType.ECUFrame:
                    m_ECUFrame.Remove(parentObject);
                    break;
                case EElementType.ECUSubFrame:
                    m_ECUSubFrame.Remove(parentObject);
                    break;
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
