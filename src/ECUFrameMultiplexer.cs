/*
 * Models a frame multiplexer element that sits between ECUFrame parents and ECUSubFrame children
 * and carries bit-layout parameters. The constructor sets its type, creates the two relationship
 * lists and then registers nine parameters: bit position, endianess and length for the multiplexer
 * itself, plus three list parameters each for static and dynamic segments. As in ECUFrame, the
 * Register/Unregister overrides file an element by its Type and then call the Element base, and
 * the Get overrides return the live lists.
 */
using System;
using System.Collections.Generic;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces;
using torneTec.FlexRayMM.ProjectManager.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    /// <summary>
    /// Accepts one relationship type on each side, ECUFrame as parent and ECUSubFrame as child; any
    /// other type throws IncorrectElementTypeException.
    /// </summary>
    class ECUFrameMultiplexer : Element
    {
        #region FrameMultiplexer specific members

        IParameter m_BitPosition;
        IParameter m_Endianess;
        IParameter m_Length;
        IParameter m_StaticSegmentBitPositions;
        IParameter m_StaticSegmentEndianesses;
        IParameter m_StaticSegmentLengths;
        IParameter m_DynamicSegmentBitPositions;
        IParameter m_DynamicSegmentEndianesses;
        IParameter m_DynamicSegmentLengths;
        /// <summary>
        /// Counterpart of ECUFrame's m_ECUFrameMultiplexer list; each side keeps its own list and
        /// is updated only through its own Register and Unregister calls.
        /// </summary>
        IList<IElement> m_ECUFrame;
        IList<IElement> m_ECUSubFrame;

        #endregion

        public ECUFrameMultiplexer(string id, SendMessage sendMessage)
            : base(id, sendMessage)
        {
            m_Type = EElementType.ECUFrameMultiplexer;
            // The capacity of one is only the starting size of the list; RegisterParent does not
            // limit how many frames can be added.
            m_ECUFrame = new List<IElement>(1);
            m_ECUSubFrame = new List<IElement>();
            CreateParameters();
        }

        ///////////////////////////////////////////////////////////////////////////////////
        protected void CreateParameters()
        {
            // Scalar parameters start as null, like those in ECUFrame.
            m_BitPosition = new Parameter("BitPosition", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_BitPosition.Id, m_BitPosition);
            m_Endianess = new Parameter("Endianess", typeof(EEndianessType), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_Endianess.Id, m_Endianess);
            m_Length = new Parameter("Length", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_Length.Id, m_Length);
            // A new empty list is created for each list parameter of each multiplexer, so these
            // values begin empty rather than null; the static and dynamic groups each hold bit
            // positions, endianesses and lengths.
            m_StaticSegmentBitPositions = new Parameter("StaticSegmentBitPositions", typeof(IList<uint>), new List<uint>(), false, m_SendMessage);
            m_ParametersCollection.Add(m_StaticSegmentBitPositions.Id, m_StaticSegmentBitPositions);
            m_StaticSegmentEndianesses = new Parameter("StaticSegmentEndianesses", typeof(IList<EEndianessType>), new List<EEndianessType>(), false, m_SendMessage);
            m_ParametersCollection.Add(m_StaticSegmentEndianesses.Id, m_StaticSegmentEndianesses);
            m_StaticSegmentLengths = new Parameter("StaticSegmentLengths", typeof(IList<uint>), new List<uint>(), false, m_SendMessage);
            m_ParametersCollection.Add(m_StaticSegmentLengths.Id, m_StaticSegmentLengths);
            m_DynamicSegmentBitPositions = new Parameter("DynamicSegmentBitPositions", typeof(IList<uint>), new List<uint>(), false, m_SendMessage);
            m_ParametersCollection.Add(m_DynamicSegmentBitPositions.Id, m_DynamicSegmentBitPositions);
            m_DynamicSegmentEndianesses = new Parameter("DynamicSegmentEndianesses", typeof(IList<EEndianessType>), new List<EEndianessType>(), false, m_SendMessage);
            m_ParametersCollection.Add(m_DynamicSegmentEndianesses.Id, m_DynamicSegmentEndianesses);
            m_DynamicSegmentLengths = new Parameter("DynamicSegmentLengths", typeof(IList<uint>), new List<uint>(), false, m_SendMessage);
            m_ParametersCollection.Add(m_DynamicSegmentLengths.Id, m_DynamicSegmentLengths);
        }

        ///////////////////////////////////////////////////////////////////////////////////
        public override IList<IElement> GetChildren(EElementType childType)
        {
            switch (childType)
            {
                case EElementType.ECUSubFrame:
                    return m_ECUSubFrame;
                default:
                    throw new IncorrectElementTypeException(childType);
            }
        }

        public override IList<IElement> GetParents(EElementType parentType)
        {
            switch (parentType)
            {
                case EElementType.ECUFrame:
                    return m_ECUFrame;
                default:
                    throw new IncorrectElementTypeException(parentType);
            }
        }

        /// <summary>
        /// Type is checked before touching the list, so a wrong type throws without adding anything
        /// and without reaching base.RegisterChild.
        /// </summary>
        public override void RegisterChild(IElementSuperUser childElement)
        {
            IElement childElementAsIElement = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.ECUSubFrame:
                    m_ECUSubFrame.Add(childElementAsIElement);
                    break;
                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            };

            base.RegisterChild(childElement);
        }

        /// <summary>
        /// List.Remove ignores an absent sub-frame, so the call still reaches base.UnregisterChild.
        /// </summary>
        public override void UnregisterChild(IElementSuperUser childElement)
        {
            IElement childElementAsIElement = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.ECUSubFrame:
                    m_ECUSubFrame.Remove(childElementAsIElement);
                    break;
                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            };

            base.UnregisterChild(childElement);
        }

        public override void RegisterParent(IElementSuperUser parentElement)
        {
            IElement parentElementAsIElement = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.ECUFrame:
                    m_ECUFrame.Add(parentElementAsIElement);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            };

            base.RegisterParent(parentElement);
        }

        /// <summary>
        /// Removes one occurrence of the frame; if it was registered twice, one copy remains.
        /// </summary>
        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            IElement parentElementAsIElement = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.ECUFrame:
                    m_ECUFrame.Remove(parentElementAsIElement);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            };

            base.UnregisterParent(parentElement);
        }
    }
}
