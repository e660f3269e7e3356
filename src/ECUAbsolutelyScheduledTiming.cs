using System;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    /// <summary>
    /// The class of the absolutely scheduled timing of the ECU corresponding to the FibexElement ECU-PHYSICAL-TIMING.
    /// </summary>
    internal class ECUAbsolutelyScheduledTiming : ECUFrameTiming
    {
        /// <summary>
        /// Base cycle of the absolutely scheduled frame.
        /// </summary>
        private IParameter m_BaseCycle;

        /// <summary>
        /// Cycle Repetition of the absolutely scheduled frame.
        /// </summary>
        private IParameter m_CycleRepetition;

        /// <summary>
        /// Position of the PDU in the database.
        /// </summary>
        private IParameter m_PDUPosition;

        /// <summary>
        /// Position of the PDU update bit in the PDU.
        /// </summary>
        private IParameter m_PDUUpdateBitPosition;

        /// <summary>
        /// Endianess of the PDU.
        /// </summary>
        private IParameter m_PDUEndianess;

        /// <summary>
        /// Constructor of the object ECUAbsolutelyScheduledTiming.
        /// </summary>
        /// <param name="id">Id of the element.</param>
        /// <param name="sendMessage">Associated SendMessage handler.</param>
        /// <remarks>
        /// The ECUAbsolutelyScheduledTiming.Type returns EElementType.ECUAbsolutelyScheduledTiming.
        /// </remarks>
        public ECUAbsolutelyScheduledTiming(string id, SendMessage sendMessage)
            : base(id, sendMessage)
        {
            // The type is fixed before the parameters are created, so the element reports
            // ECUAbsolutelyScheduledTiming from the moment construction finishes.
            m_Type = EElementType.ECUAbsolutelyScheduledTiming;
            // This runs after the base constructor, so m_SendMessage and m_ParametersCollection
            // already exist when each Parameter is built and registered.
            CreateParameters();
        }

        /// <summary>
        /// Creates the Parameters.
        /// </summary>
        protected void CreateParameters()
        {
            //Create the BaseCycle
            m_BaseCycle = new Parameter("BaseCycle", typeof(uint), null, false, m_SendMessage);
            // Every parameter is stored under its own Id, so it can be looked up by the name given
            // in its constructor.
            m_ParametersCollection.Add(m_BaseCycle.Id, m_BaseCycle);

            //Create the CycleRepetition
            m_CycleRepetition = new Parameter("CycleRepetition", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_CycleRepetition.Id, m_CycleRepetition);

            //Create the PDUPosition
            m_PDUPosition = new Parameter("PDUPosition", typeof(UInt16), null, false, m_SendMessage);
            // PDUPosition is unsigned (UInt16), but the update bit position below is signed
            // (Int16), so values written to the two are checked against different ranges.
            m_ParametersCollection.Add(m_PDUPosition.Id, m_PDUPosition);

            //Create the PDUUpdateBitPosition
            m_PDUUpdateBitPosition = new Parameter("PDUUpdateBitPosition", typeof(Int16), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_PDUUpdateBitPosition.Id, m_PDUUpdateBitPosition);

            //Create the PDUEndianess
            m_PDUEndianess = new Parameter("PDUEndianess", typeof(EEndianessType), null, false, m_SendMessage);
            // All five timing parameters start with a null value, so a reader has to handle the
            // case where one was never set.
            m_ParametersCollection.Add(m_PDUEndianess.Id, m_PDUEndianess);
        }
    }
}
