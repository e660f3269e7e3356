/*
 * Models one FlexRay communication controller as a project element that holds a fixed set of typed
 * parameters. It also holds links to parent ECU and Channel elements and to child InPort, OutPort
 * and HILCCBuffer elements. Both constructors call CreateParameters, which builds each parameter
 * and registers it in the inherited parameter collection; the deserializing constructor then
 * copies stored values into those parameters, converting them with en-US formatting. GetObjectData
 * writes the five link lists and each parameter's Value under "m_"-prefixed keys, and the
 * deserializing constructor reads them back by the same names. After loading,
 * RebuildInterconnections passes the restored lists to the base class, and the Register and
 * Unregister overrides keep the lists in step with the base class from then on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

using torneTec.FlexRayMM.MessageManager.Interfaces;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.ProjectManager.Interfaces;
using System.Globalization;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    /// <summary>
    /// Presents the internal FlexRay-Controller of a ECU within a FlexRay-Cluster-Project.
    /// </summary>
    [Serializable]
    class CommunicationController : Element
    {
        #region Fields
        /// <summary>
        /// The four text parameters are protected, while the rest are private. All of them are null
        /// until CreateParameters assigns them, so no constructor may touch them before that call.
        /// </summary>
        protected IParameter m_LongNameEn;
        protected IParameter m_LongNameDe;
        protected IParameter m_DescriptionEn;
        protected IParameter m_DescriptionDe;

        /// <summary>
        /// Timing and startup parameters. Each is serialized under the key "m_" plus its field
        /// name. CreateParameters gives each one a typed Parameter: UInt32 for most, Boolean for
        /// the two key-slot flags, Double for pdMicrotick and String for pWakeupChannel.
        /// </summary>
        private IParameter m_pClusterDriftDamping;
        private IParameter m_pDelayCompensationA;
        private IParameter m_pDelayCompensationB;
        private IParameter m_pdListenTimeout;
        private IParameter m_pdMaxDrift;
        private IParameter m_pExternOffsetCorrection;
        private IParameter m_pExternRateCorrection;
        private IParameter m_pKeySlotId;
        private IParameter m_pKeySlotUsedForStartup;
        private IParameter m_pKeySlotUsedForSync;
        private IParameter m_pLatestTx;
        private IParameter m_pMicroPerCycle;
        private IParameter m_pMicroPerMacroNom;
        private IParameter m_pdMicrotick;
        private IParameter m_pOffsetCorrectionOut;
        private IParameter m_pPayloadLengthDynMax;
        private IParameter m_pRateCorrectionOut;
        private IParameter m_pWakeupChannel;
        private IParameter m_pWakeupPattern;
        private IParameter m_pMacroInitialOffsetA;
        private IParameter m_pMacroInitialOffsetB;
        private IParameter m_pMicroInitialOffsetA;
        private IParameter m_pMicroInitialOffsetB;
        private IParameter m_pdAcceptedStartupRange;
        private IParameter m_pDecodingCorrection;
        private IParameter m_pSamplesPerMicrotick;

        /// <summary>
        /// Controller and hardware settings. CCType is typed as ESupportedCCType, and CCMembership
        /// is typed as int with an initial value of 1.
        /// </summary>
        private IParameter m_ControllerNo;
        private IParameter m_BoardNo;
        private IParameter m_CCType;
        private IParameter m_MessageBuffer1DataSize;
        private IParameter m_MessageBuffer2DataSize;
        private IParameter m_LastMessageBufferInSegment1;
        private IParameter m_BuffersNumber;
        private IParameter m_TerminationMode;
        private IParameter m_CCMembership;
        private IParameter m_IsLeadingColdStarter;


        /// <summary>
        /// Link lists: ECU and Channel hold parents, and the other three hold children. They are
        /// serialized as whole lists and returned as they are by GetParents and GetChildren.
        /// </summary>
        private IList<IElement> m_ECU;
        private IList<IElement> m_Channel;
        private IList<IElement> m_InPort;
        private IList<IElement> m_OutPort;
        private IList<IElement> m_HILCCBuffer;
        #endregion

        #region Constructor
        /// <summary>
        /// Used from the project manager, if the project is opened.
        /// </summary>
        /// <param name="id">Unique id.</param>
        /// <param name="sendMessage">Function pointer to the SendMessage method of the message manager.</param>
        public CommunicationController(string id, SendMessage sendMessage)
            : base(id, sendMessage)
        {
            // Sets the element type before the lists and parameters are built, so code that reads
            // Type sees CommunicationController from this point on.
            m_Type = EElementType.CommunicationController;

            // A capacity of 1 is only an initial size; List<T> grows, so more than one ECU or
            // Channel can still be registered.
            m_ECU = new List<IElement>(1);
            m_Channel = new List<IElement>(1);
            m_InPort = new List<IElement>();
            m_OutPort = new List<IElement>();
            m_HILCCBuffer = new List<IElement>();

            // Runs last, after the lists exist, and hands each parameter the inherited
            // m_SendMessage as it stands after the base constructor.
            CreateParameters();
        }

        /// <summary>
        /// Used to deserialize element from the *.MultiProject2Files file.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data. </param>
        /// <param name="context">The destination (see StreamingContext) for this serialization. </param>
        public CommunicationController(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Any exception in this block ends in a plain SerializationException, whether it comes
            // from a missing list entry, a failed conversion or a bad cast, so callers see no
            // inner exception detail.
            try
            {
                // SerializationInfo.GetValue throws when a name is absent, so all five list keys
                // must exist in the stored data or loading fails.
                m_ECU = (IList<IElement>)info.GetValue("m_ECU", typeof(IList<IElement>));
                m_Channel = (IList<IElement>)info.GetValue("m_Channel", typeof(IList<IElement>));
                m_InPort = (IList<IElement>)info.GetValue("m_InPort", typeof(IList<IElement>));
                m_OutPort = (IList<IElement>)info.GetValue("m_OutPort", typeof(IList<IElement>));
                m_HILCCBuffer = (IList<IElement>)info.GetValue("m_HILCCBuffer", typeof(IList<IElement>));

                // Must run before the copying below, because it creates the parameter objects
                // being filled. Stored values then overwrite what it set.
                CreateParameters();
                object value;
                // A fixed culture makes conversion independent of the machine's locale. For
                // example, a stored string "0.025" becomes 0.025 for pdMicrotick even on a system
                // whose decimal separator is a comma.
                IFormatProvider formatProvider = CultureInfo.GetCultureInfo("en-US");

                // The same pattern applies to every key below. A missing key or a null value
                // leaves the parameter as CreateParameters made it; otherwise the value is
                // converted to the parameter's declared type. The inherited
                // m_DeserializedParametes is looked up with the same key strings that
                // GetObjectData writes.
                if (m_DeserializedParametes.TryGetValue("m_LongNameEn", out value) && value != null)
                {
                    m_LongNameEn.Value = Convert.ToString(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_LongNameDe", out value) && value != null)
                {
                    m_LongNameDe.Value = Convert.ToString(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_DescriptionEn", out value) && value != null)
                {
                    m_DescriptionEn.Value = Convert.ToString(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_DescriptionDe", out value) && value != null)
                {
                    m_DescriptionDe.Value = Convert.ToString(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pClusterDriftDamping", out value) && value != null)
                {
                    // Convert.ToUInt32 throws OverflowException for stored values outside its
                    // range, such as -1 or 4294967296, and the catch below turns that into a
                    // SerializationException.
                    m_pClusterDriftDamping.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pDelayCompensationA", out value) && value != null)
                {
                    m_pDelayCompensationA.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pDelayCompensationB", out value) && value != null)
                {
                    m_pDelayCompensationB.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pdListenTimeout", out value) && value != null)
                {
                    m_pdListenTimeout.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pdMaxDrift", out value) && value != null)
                {
                    m_pdMaxDrift.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pExternOffsetCorrection", out value) && value != null)
                {
                    m_pExternOffsetCorrection.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pExternRateCorrection", out value) && value != null)
                {
                    m_pExternRateCorrection.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pKeySlotId", out value) && value != null)
                {
                    m_pKeySlotId.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pKeySlotUsedForStartup", out value) && value != null)
                {
                    // Convert.ToBoolean accepts a stored bool or the strings "True" and "False" in
                    // any letter case; any other string throws and ends in the
                    // SerializationException below.
                    m_pKeySlotUsedForStartup.Value = Convert.ToBoolean(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pKeySlotUsedForSync", out value) && value != null)
                {
                    m_pKeySlotUsedForSync.Value = Convert.ToBoolean(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pLatestTx", out value) && value != null)
                {
                    m_pLatestTx.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pMicroPerCycle", out value) && value != null)
                {
                    m_pMicroPerCycle.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pMicroPerMacroNom", out value) && value != null)
                {
                    m_pMicroPerMacroNom.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pdMicrotick", out value) && value != null)
                {
                    // Converted to Double, unlike the UInt32 timing values around it, to match the
                    // Double type given to pdMicrotick in CreateParameters.
                    m_pdMicrotick.Value = Convert.ToDouble(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pOffsetCorrectionOut", out value) && value != null)
                {
                    m_pOffsetCorrectionOut.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pPayloadLengthDynMax", out value) && value != null)
                {
                    m_pPayloadLengthDynMax.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pRateCorrectionOut", out value) && value != null)
                {
                    m_pRateCorrectionOut.Value = Convert.ToUInt32(value, formatProvider);
                }

                // pWakeupChannel is kept as a string, not converted to a number like its
                // neighbours.
                if (m_DeserializedParametes.TryGetValue("m_pWakeupChannel", out value) && value != null)
                {
                    m_pWakeupChannel.Value = Convert.ToString(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pWakeupPattern", out value) && value != null)
                {
                    m_pWakeupPattern.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pMacroInitialOffsetA", out value) && value != null)
                {
                    m_pMacroInitialOffsetA.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pMacroInitialOffsetB", out value) && value != null)
                {
                    m_pMacroInitialOffsetB.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pMicroInitialOffsetA", out value) && value != null)
                {
                    m_pMicroInitialOffsetA.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pMicroInitialOffsetB", out value) && value != null)
                {
                    m_pMicroInitialOffsetB.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pdAcceptedStartupRange", out value) && value != null)
                {
                    m_pdAcceptedStartupRange.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pDecodingCorrection", out value) && value != null)
                {
                    m_pDecodingCorrection.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_pSamplesPerMicrotick", out value) && value != null)
                {
                    m_pSamplesPerMicrotick.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_ControllerNo", out value) && value != null)
                {
                    m_ControllerNo.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_BoardNo", out value) && value != null)
                {
                    m_BoardNo.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_CCType", out value) && value != null)
                {
                    // Unlike the other entries, this is a direct unboxing cast rather than a
                    // Convert call, so the stored object must already be a boxed enum value, as
                    // GetObjectData writes it. A string holding the enum's name would throw
                    // InvalidCastException here.
                    m_CCType.Value = (ESupportedCCType)value;
                }

                if (m_DeserializedParametes.TryGetValue("m_MessageBuffer1DataSize", out value) && value != null)
                {
                    m_MessageBuffer1DataSize.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_MessageBuffer2DataSize", out value) && value != null)
                {
                    m_MessageBuffer2DataSize.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_LastMessageBufferInSegment1", out value) && value != null)
                {
                    m_LastMessageBufferInSegment1.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_BuffersNumber", out value) && value != null)
                {
                    m_BuffersNumber.Value = Convert.ToUInt32(value, formatProvider);
                }

                if (m_DeserializedParametes.TryGetValue("m_TerminationMode", out value) && value != null)
                {
                    m_TerminationMode.Value = Convert.ToUInt32(value, formatProvider);
                }

                // !!! Workaround for data read from a project file before this property was implemented.
                // Other implemented components (e.g. GUI) can not handle an empty value.
                if (m_DeserializedParametes.TryGetValue("m_CCMembership", out value))
                {
                    // There are three outcomes. A missing key leaves whatever CreateParameters
                    // set, a key holding null sets 1, and any other value is converted, so a
                    // stored 2 becomes 2.
                    if (value != null)
                    {
                        // Converted to Int32, not UInt32, to match the int type given to
                        // CCMembership in CreateParameters.
                        m_CCMembership.Value = Convert.ToInt32(value, formatProvider);
                    }
                    else
                    {
                        m_CCMembership.Value = 1;
                    }
                }

                if (m_DeserializedParametes.TryGetValue("m_IsLeadingColdStarter", out value) && value != null)
                {
                    m_IsLeadingColdStarter.Value = Convert.ToBoolean(value, formatProvider);
                }
            }
            catch
            {
                // Because this is thrown from a constructor, the whole element fails to be
                // created, not just the parameter that failed.
                throw new SerializationException();
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Restores all internal links of the elements (like parent/children) and establishes new ones. It also restores the SendMessage function pointer.
        /// Used from the project manager, if the project is opened.
        /// </summary>
        /// <param name="sendMessage">Function pointer to the SendMessage method of the message manager.</param>
        public override void RebuildInterconnections(SendMessage sendMessage)
        {
            // The lists passed below are the ones read in the deserializing constructor. ECU and
            // Channel go to the parent helper, mirroring GetParents.
            base.RebuildInterconnections(sendMessage);

            AddListToParents(m_ECU);
            AddListToParents(m_Channel);

            // Ports and buffers go to the child helper; they are exactly the three types that
            // GetChildren and RegisterChild accept.
            AddListToChildren(m_InPort);
            AddListToChildren(m_OutPort);
            AddListToChildren(m_HILCCBuffer);
        }

        /// <summary>
        /// Creates all possibile parameters of the class short name, measurement name and misc parameters.
        /// </summary>
        protected void CreateParameters()
        {
            // Each parameter is added to m_ParametersCollection under its Id, which is the name
            // given here without the "m_" prefix. The collection key and the serialization key for
            // a parameter therefore differ.
            m_LongNameEn = new Parameter("LongNameEn", typeof(String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_LongNameEn.Id, m_LongNameEn);
            m_LongNameDe = new Parameter("LongNameDe", typeof(String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_LongNameDe.Id, m_LongNameDe);
            m_DescriptionEn = new Parameter("DescriptionEn", typeof(String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DescriptionEn.Id, m_DescriptionEn);
            m_DescriptionDe = new Parameter("DescriptionDe", typeof(String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DescriptionDe.Id, m_DescriptionDe);

            // The type declared here decides which Convert call the deserializing constructor must
            // use for the matching key, so changing one means changing the other as well.
            m_pClusterDriftDamping = new Parameter("pClusterDriftDamping", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pClusterDriftDamping.Id, m_pClusterDriftDamping);
            m_pDelayCompensationA = new Parameter("pDelayCompensationA", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pDelayCompensationA.Id, m_pDelayCompensationA);
            m_pDelayCompensationB = new Parameter("pDelayCompensationB", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pDelayCompensationB.Id, m_pDelayCompensationB);
            m_pdListenTimeout = new Parameter("pdListenTimeout", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pdListenTimeout.Id, m_pdListenTimeout);
            m_pdMaxDrift = new Parameter("pdMaxDrift", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pdMaxDrift.Id, m_pdMaxDrift);
            m_pExternOffsetCorrection = new Parameter("pExternOffsetCorrection", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pExternOffsetCorrection.Id, m_pExternOffsetCorrection);
            m_pExternRateCorrection = new Parameter("pExternRateCorrection", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pExternRateCorrection.Id, m_pExternRateCorrection);
            m_pKeySlotId = new Parameter("pKeySlotId", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pKeySlotId.Id, m_pKeySlotId);
            m_pKeySlotUsedForStartup = new Parameter("pKeySlotUsedForStartup", typeof(Boolean), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pKeySlotUsedForStartup.Id, m_pKeySlotUsedForStartup);
            m_pKeySlotUsedForSync = new Parameter("pKeySlotUsedForSync", typeof(Boolean), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pKeySlotUsedForSync.Id, m_pKeySlotUsedForSync);
            m_pLatestTx = new Parameter("pLatestTx", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pLatestTx.Id, m_pLatestTx);
            m_pMicroPerCycle = new Parameter("pMicroPerCycle", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pMicroPerCycle.Id, m_pMicroPerCycle);
            m_pMicroPerMacroNom = new Parameter("pMicroPerMacroNom", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pMicroPerMacroNom.Id, m_pMicroPerMacroNom);
            m_pdMicrotick = new Parameter("pdMicrotick", typeof(Double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pdMicrotick.Id, m_pdMicrotick);
            m_pOffsetCorrectionOut = new Parameter("pOffsetCorrectionOut", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pOffsetCorrectionOut.Id, m_pOffsetCorrectionOut);
            m_pPayloadLengthDynMax = new Parameter("pPayloadLengthDynMax", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pPayloadLengthDynMax.Id, m_pPayloadLengthDynMax);
            m_pRateCorrectionOut = new Parameter("pRateCorrectionOut", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pRateCorrectionOut.Id, m_pRateCorrectionOut);
            m_pWakeupChannel = new Parameter("pWakeupChannel", typeof(String), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pWakeupChannel.Id, m_pWakeupChannel);
            m_pWakeupPattern = new Parameter("pWakeupPattern", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pWakeupPattern.Id, m_pWakeupPattern);
            m_pMacroInitialOffsetA = new Parameter("pMacroInitialOffsetA", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pMacroInitialOffsetA.Id, m_pMacroInitialOffsetA);
            m_pMacroInitialOffsetB = new Parameter("pMacroInitialOffsetB", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pMacroInitialOffsetB.Id, m_pMacroInitialOffsetB);
            m_pMicroInitialOffsetA = new Parameter("pMicroInitialOffsetA", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pMicroInitialOffsetA.Id, m_pMicroInitialOffsetA);
            m_pMicroInitialOffsetB = new Parameter("pMicroInitialOffsetB", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pMicroInitialOffsetB.Id, m_pMicroInitialOffsetB);
            m_pdAcceptedStartupRange = new Parameter("pdAcceptedStartupRange", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pdAcceptedStartupRange.Id, m_pdAcceptedStartupRange);
            m_pDecodingCorrection = new Parameter("pDecodingCorrection", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pDecodingCorrection.Id, m_pDecodingCorrection);
            m_pSamplesPerMicrotick = new Parameter("pSamplesPerMicrotick", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_pSamplesPerMicrotick.Id, m_pSamplesPerMicrotick);

            m_ControllerNo = new Parameter("ControllerNo", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_ControllerNo.Id, m_ControllerNo);
            m_BoardNo = new Parameter("BoardNo", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_BoardNo.Id, m_BoardNo);
            // Typed with the enum itself, which is why the deserializing constructor casts the
            // stored value instead of calling Convert.
            m_CCType = new Parameter("CCType", typeof(ESupportedCCType), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_CCType.Id, m_CCType);
            m_BuffersNumber = new Parameter("BuffersNumber", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_BuffersNumber.Id, m_BuffersNumber);

            m_MessageBuffer1DataSize = new Parameter("MessageBuffer1DataSize", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_MessageBuffer1DataSize.Id, m_MessageBuffer1DataSize);
            m_MessageBuffer2DataSize = new Parameter("MessageBuffer2DataSize", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_MessageBuffer2DataSize.Id, m_MessageBuffer2DataSize);
            m_LastMessageBufferInSegment1 = new Parameter("LastMessageBufferInSegment1", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_LastMessageBufferInSegment1.Id, m_LastMessageBufferInSegment1);
            
            m_TerminationMode = new Parameter("TerminationMode", typeof(UInt32), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_TerminationMode.Id, m_TerminationMode);

            // This is the only parameter created with a non-null third argument, 1. The
            // deserializing constructor falls back to the same 1 when a stored value is null, so
            // keep the two in step if either changes.
            m_CCMembership = new Parameter("CCMembership", typeof(int), 1, false, m_SendMessage);
            m_ParametersCollection.Add(m_CCMembership.Id, m_CCMembership);

            m_IsLeadingColdStarter = new Parameter("IsLeadingColdStarter", typeof(Boolean), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_IsLeadingColdStarter.Id, m_IsLeadingColdStarter);
        }

        /// <summary>
        /// Used to serialize the element in the *.MultiProject2Files file.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data. </param>
        /// <param name="context">The destination (see StreamingContext) for this serialization. </param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The lists are stored whole, so the formatter writes the elements they reference as
            // part of the object graph.
            info.AddValue("m_ECU", m_ECU);
            info.AddValue("m_Channel", m_Channel);
            info.AddValue("m_InPort", m_InPort);
            info.AddValue("m_OutPort", m_OutPort);
            info.AddValue("m_HILCCBuffer", m_HILCCBuffer);

            // Keys must match the strings the deserializing constructor looks up. Renaming a field
            // does not affect files, but renaming a key string does. A null Value is stored as
            // null and skipped on load.
            info.AddValue("m_LongNameEn", m_LongNameEn.Value);
            info.AddValue("m_LongNameDe", m_LongNameDe.Value);
            info.AddValue("m_DescriptionEn", m_DescriptionEn.Value);
            info.AddValue("m_DescriptionDe", m_DescriptionDe.Value);


            // The key order here differs from the read order in the constructor, which does not
            // matter because lookups are by name.
            info.AddValue("m_pClusterDriftDamping", m_pClusterDriftDamping.Value);
            info.AddValue("m_pDelayCompensationA", m_pDelayCompensationA.Value);
            info.AddValue("m_pDelayCompensationB", m_pDelayCompensationB.Value);
            info.AddValue("m_pdListenTimeout", m_pdListenTimeout.Value);
            info.AddValue("m_pdMaxDrift", m_pdMaxDrift.Value);
            info.AddValue("m_pExternOffsetCorrection", m_pExternOffsetCorrection.Value);
            info.AddValue("m_pExternRateCorrection", m_pExternRateCorrection.Value);
            info.AddValue("m_pKeySlotId", m_pKeySlotId.Value);
            info.AddValue("m_pKeySlotUsedForStartup", m_pKeySlotUsedForStartup.Value);
            info.AddValue("m_pKeySlotUsedForSync", m_pKeySlotUsedForSync.Value);
            info.AddValue("m_pLatestTx", m_pLatestTx.Value);
            info.AddValue("m_pMicroPerCycle", m_pMicroPerCycle.Value);
            info.AddValue("m_pMicroPerMacroNom", m_pMicroPerMacroNom.Value);
            info.AddValue("m_pdMicrotick", m_pdMicrotick.Value);
            info.AddValue("m_pOffsetCorrectionOut", m_pOffsetCorrectionOut.Value);
            info.AddValue("m_pPayloadLengthDynMax", m_pPayloadLengthDynMax.Value);
            info.AddValue("m_pRateCorrectionOut", m_pRateCorrectionOut.Value);
            info.AddValue("m_pWakeupChannel", m_pWakeupChannel.Value);
            info.AddValue("m_pWakeupPattern", m_pWakeupPattern.Value);

            info.AddValue("m_ControllerNo", m_ControllerNo.Value);
            info.AddValue("m_BoardNo", m_BoardNo.Value);
            // Stored as the boxed enum value, which is the form the direct cast in the constructor
            // expects.
            info.AddValue("m_CCType", m_CCType.Value);
            info.AddValue("m_BuffersNumber", m_BuffersNumber.Value);

            info.AddValue("m_pMacroInitialOffsetA", m_pMacroInitialOffsetA.Value);
            info.AddValue("m_pMacroInitialOffsetB", m_pMacroInitialOffsetB.Value);
            info.AddValue("m_pMicroInitialOffsetA", m_pMicroInitialOffsetA.Value);
            info.AddValue("m_pMicroInitialOffsetB", m_pMicroInitialOffsetB.Value);
            info.AddValue("m_pdAcceptedStartupRange", m_pdAcceptedStartupRange.Value);
            info.AddValue("m_pDecodingCorrection", m_pDecodingCorrection.Value);
            info.AddValue("m_pSamplesPerMicrotick", m_pSamplesPerMicrotick.Value);
            info.AddValue("m_MessageBuffer1DataSize", m_MessageBuffer1DataSize.Value);
            info.AddValue("m_MessageBuffer2DataSize", m_MessageBuffer2DataSize.Value);
            info.AddValue("m_LastMessageBufferInSegment1", m_LastMessageBufferInSegment1.Value);
            info.AddValue("m_TerminationMode", m_TerminationMode.Value);
            // Written even when Value is null; that is the case the constructor maps to 1.
            info.AddValue("m_CCMembership", m_CCMembership.Value);
            info.AddValue("m_IsLeadingColdStarter", m_IsLeadingColdStarter.Value);

            // These names share one SerializationInfo with whatever the base adds, and AddValue
            // throws on a name that is already present.
            base.GetObjectData(info, context);
        }


        #endregion

        #region IElement Members

        /// <summary>
        /// Returns the internal list itself, not a copy, so callers that add or remove entries
        /// change this element's links directly. Any other child type throws
        /// IncorrectElementTypeException.
        /// </summary>
        public override IList<IElement> GetChildren(EElementType childType)
        {
            switch (childType)
            {
                case EElementType.InPort:
                    return m_InPort;

                case EElementType.OutPort:
                    return m_OutPort;

                case EElementType.HILCCBuffer:
                    return m_HILCCBuffer;

                default:
                    throw new IncorrectElementTypeException(childType); 
            }
        }

        /// <summary>
        /// Only ECU and Channel are valid parent types, and the live list is returned, as in
        /// GetChildren.
        /// </summary>
        public override IList<IElement> GetParents(EElementType parentType)
        {
            switch (parentType)
            {
                case EElementType.ECU:
                    return m_ECU;

                case EElementType.Channel:
                    return m_Channel;

                default:
                    throw new IncorrectElementTypeException(parentType);
            }
        }

        /// <summary>
        /// The type check runs before base.RegisterChild, so an unsupported child type throws
        /// before the base is told. List.Add does not check for duplicates, so registering the same
        /// child twice stores it twice.
        /// </summary>
        public override void RegisterChild(IElementSuperUser childElement)
        {
            // The switch reads Type from the IElement cast, so childElement must also implement
            // IElement for this call to work.
            IElement childToRegister = childElement as IElement;

            switch (childToRegister.Type)
            {
                case EElementType.InPort:
                    m_InPort.Add(childToRegister);
                    break;

                case EElementType.OutPort:
                    m_OutPort.Add(childToRegister);
                    break;

                case EElementType.HILCCBuffer:
                    m_HILCCBuffer.Add(childToRegister);
                    break;

                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }

            base.RegisterChild(childElement);
        }

        /// <summary>
        /// List.Remove deletes only the first matching entry and does nothing when the element is
        /// absent; the base call still follows in that case.
        /// </summary>
        public override void UnregisterChild(IElementSuperUser childElement)
        {
            IElement childToUnregister = childElement as IElement;

            switch (childElement.Type)
            {
                case EElementType.InPort:
                    m_InPort.Remove(childToUnregister);
                    break;

                case EElementType.OutPort:
                    m_OutPort.Remove(childToUnregister);
                    break;

                case EElementType.HILCCBuffer:
                    m_HILCCBuffer.Remove(childToUnregister);
                    break;

                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type); 
            }

            base.UnregisterChild(childElement);
        }

        /// <summary>
        /// Follows the same pattern as RegisterChild: add to the ECU or Channel list, or throw for
        /// any other type before calling the base.
        /// </summary>
        public override void RegisterParent(IElementSuperUser parentElement)
        {
            IElement parentToRegister = parentElement as IElement;

            switch (parentElement.Type)
            {
                case EElementType.ECU:
                    m_ECU.Add(parentToRegister);
                    break;

                case EElementType.Channel:
                    m_Channel.Add(parentToRegister);
                    break;

                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }

            base.RegisterParent(parentElement);
        }

        /// <summary>
        /// Mirrors RegisterParent: each call removes at most one match, and a parent that is not in
        /// the list raises no error here.
        /// </summary>
        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            IElement parentToUnregister = parentElement as IElement;

            switch (parentElement.Type)
            {
                case EElementType.ECU:
                    m_ECU.Remove(parentToUnregister);
                    break;

                case EElementType.Channel:
                    m_Channel.Remove(parentToUnregister);
                    break;

                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }

            base.UnregisterParent(parentElement);
        }

        #endregion
    }
}
