/*
 * Models a cluster element that holds a fixed set of named, typed parameters, links to its Root
 * parents, and links to its ECU and Channel children. Both constructors call CreateParameters,
 * which builds each parameter and registers it in the inherited parameter collection under its Id.
 * The deserialization constructor then replaces those defaults with saved values. GetObjectData
 * writes the three link lists and every parameter value under keys that the deserialization
 * constructor reads back by the same names. RebuildInterconnections runs after loading to restore
 * the links, and the register and unregister methods keep the type-specific lists in step with the
 * base registration, rejecting any other element type.
 */
namespace torneTec.FlexRayMM.FlexRayDataModel
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Security.Permissions;
using System.Xml.Serialization;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces;
    
    /// <summary>
    /// implements the <see cref="IElement"/> interface for <see cref="Cluster"/>
    /// </summary>
    [Serializable]
    class Cluster : Element
    {
        /// <summary>
        /// The LongNameEn parameter of the cluster
        /// </summary>
        protected IParameter m_LongNameEn;

        /// <summary>
        /// The LongNameDe parameter of the cluster
        /// </summary>
        protected IParameter m_LongNameDe;

        /// <summary>
        /// The DescriptionEn parameter of the cluster
        /// </summary>
        protected IParameter m_DescriptionEn;

        /// <summary>
        /// The DescriptionDe parameter of the cluster
        /// </summary>
        protected IParameter m_DescriptionDe;

        /// <summary>
        /// The BitCountingPolicy parameter of the cluster
        /// </summary>
        protected IParameter m_BitCountingPolicy;

        /// <summary>
        /// The gdBit parameter of the cluster
        /// </summary>
        private IParameter m_gdBit;

        /// <summary>
        /// The Speed parameter of the cluster
        /// </summary>
        private IParameter m_Speed;

        /// <summary>
        /// The NumberOfCycles parameter of the cluster
        /// </summary>
        private IParameter m_NumberOfCycles;

        /// <summary>
        /// The NumberOfStaticCycles parameter of the cluster
        /// </summary>
        private IParameter m_NumberOfStaticCycles;

        /// <summary>
        /// The StaticPartLength parameter of the cluster
        /// </summary>
        private IParameter m_StaticPartLength;

        /// <summary>
        /// The NumberOfDynamicCycles parameter of the cluster
        /// </summary>
        private IParameter m_NumberOfDynamicCycles;

        /// <summary>
        /// The DynamicPartLength parameter of the cluster
        /// </summary>
        private IParameter m_DynamicPartLength;

        /// <summary>
        /// The gdMacrotick parameter of the cluster
        /// </summary>
        private IParameter m_gdMacrotick;

        /// <summary>
        /// The gColdStartAttempts parameter of the cluster
        /// </summary>
        private IParameter m_gColdStartAttempts;

        /// <summary>
        /// The gdActionPointOffset parameter of the cluster
        /// </summary>
        private IParameter m_gdActionPointOffset;

        /// <summary>
        /// The gdDynamicSlotIdlePhase parameter of the cluster
        /// </summary>
        private IParameter m_gdDynamicSlotIdlePhase;

        /// <summary>
        /// The gdMinislot parameter of the cluster
        /// </summary>
        private IParameter m_gdMinislot;
        
        /// <summary>
        /// The gNumberOfMinislots parameter of the cluster
        /// </summary>
        private IParameter m_gNumberOfMinislots;

        /// <summary>
        /// The gdMinislotActionPointOffset parameter of the cluster
        /// </summary>
        private IParameter m_gdMinislotActionPointOffset;
        
        /// <summary>
        /// The gdNIT parameter of the cluster
        /// </summary>
        private IParameter m_gdNIT;

        /// <summary>
        /// The gdStaticSlot parameter of the cluster
        /// </summary>
        private IParameter m_gdStaticSlot;

        /// <summary>
        /// The gdSymbolWindow parameter of the cluster
        /// </summary>
        private IParameter m_gdSymbolWindow;

        /// <summary>
        /// The gdTSSTransmitter parameter of the cluster
        /// </summary>
        private IParameter m_gdTSSTransmitter;

        /// <summary>
        /// The gdWakeupSymbolTxIdle parameter of the cluster
        /// </summary>
        private IParameter m_gdWakeupSymbolTxIdle;

        /// <summary>
        /// The gdWakeupSymbolTxLow parameter of the cluster
        /// </summary>
        private IParameter m_gdWakeupSymbolTxLow;

        /// <summary>
        /// The gdWakeupSymbolRxIdle parameter of the cluster
        /// </summary>
        private IParameter m_gdWakeupSymbolRxIdle;

        /// <summary>
        /// The gdWakeupSymbolRxLow parameter of the cluster
        /// </summary>
        private IParameter m_gdWakeupSymbolRxLow;

        /// <summary>
        /// The gdWakeupSymbolRxWindow parameter of the cluster
        /// </summary>
        private IParameter m_gdWakeupSymbolRxWindow;

        /// <summary>
        /// The gdCASRxLowMax parameter of the cluster
        /// </summary>
        private IParameter m_gdCASRxLowMax;

        /// <summary>
        /// The gMacroPerCycle parameter of the cluster
        /// </summary>
        private IParameter m_gMacroPerCycle;

        /// <summary>
        /// The gMaxWithoutClockCorrectionPassive parameter of the cluster
        /// </summary>
        private IParameter m_gMaxWithoutClockCorrectionPassive;

        /// <summary>
        /// The gMaxWithoutClockCorrectionFatal parameter of the cluster
        /// </summary>
        private IParameter m_gMaxWithoutClockCorrectionFatal;

        /// <summary>
        /// The gNetworkManagementVectorLength parameter of the cluster
        /// </summary>
        private IParameter m_gNetworkManagementVectorLength;

        /// <summary>
        /// The gNumberOfStaticSlots parameter of the cluster
        /// </summary>
        private IParameter m_gNumberOfStaticSlots;

        /// <summary>
        /// The gOffsetCorrectionStart parameter of the cluster
        /// </summary>
        private IParameter m_gOffsetCorrectionStart;

        /// <summary>
        /// The gPayloadLengthStatic parameter of the cluster
        /// </summary>
        private IParameter m_gPayloadLengthStatic;

        /// <summary>
        /// The gSyncNodeMax parameter of the cluster
        /// </summary>
        private IParameter m_gSyncNodeMax;

        /// <summary>
        /// The gMaxPayloadLengthDynamic parameter of the cluster
        /// </summary>
        private IParameter m_gMaxPayloadLengthDynamic;
        
        /// <summary>
        /// The PhysicalLayer parameter of the cluster
        /// </summary>
        private IParameter m_PhysicalLayer;

        /// <summary>
        /// The SingleChannelCRCSelection parameter of the cluster
        /// </summary>
        private IParameter m_SingleChannelCRCSelection;
        
        /// <summary>
        /// The gdCycle parameter of the cluster
        /// </summary>
        private IParameter m_gdCycle;
       
        /// <summary>
        /// The gListenNoise parameter of the cluster
        /// </summary>
        private IParameter m_gListenNoise;

        /// <summary>
        /// The gMacroInitialOffset parameter of the cluster
        /// </summary>
        private IParameter m_gMacroInitialOffset;

        /// <summary>
        /// The gdSampleClockPeriod parameter of the cluster
        /// </summary>
        private IParameter m_gdSampleClockPeriod;

        /// <summary>
        /// The XCPMasterNodeId parameter of the cluster
        /// </summary>
        private IParameter m_XCPMasterNodeId;

        /// <summary>
        /// The Physical parameter of the cluster
        /// </summary>
        private IParameter m_Physical;

        /// <summary>
        /// The PhysicalVersion parameter of the cluster
        /// </summary>
        private IParameter m_PhysicalVersion;
    
        /// <summary>
        /// Parent links of type Root, the only parent type that GetParents, RegisterParent and
        /// UnregisterParent accept. The list is saved and restored whole under the key m_Root.
        /// </summary>
        private IList<IElement> m_Root;
        /// <summary>
        /// Child links of type Channel. RegisterChild and UnregisterChild fill and empty this list,
        /// and GetChildren hands it out as is, so callers see and can change the live list.
        /// </summary>
        private IList<IElement> m_Channel;
        /// <summary>
        /// Child links of type ECU. They are kept the same way as the channel list and saved under
        /// the key m_ECU.
        /// </summary>
        private IList<IElement> m_ECU;


        /// <summary>
        /// Initializes a new instance of the <see cref="Cluster"/> class.
        /// </summary>
        /// <param name="id">The unique ID of the element.</param>
        /// <param name="sendMessage">The callback delegate used to send messages to the message queue.</param>
        public Cluster(string id, SendMessage sendMessage)
            : base(id, sendMessage)
        {
            // Sets the inherited element type tag. The register methods of this class switch on
            // the Type of the elements passed to them, so the tag decides which list an element
            // lands in.
            m_Type = EElementType.Cluster;

            // A capacity of one is only a sizing hint for the usual single root and channel. It
            // does not limit how many links can be added.
            m_Root = new List<IElement>(1);
            m_Channel = new List<IElement>(1);
            // The ECU list starts with the default capacity and grows as RegisterChild adds
            // entries.
            m_ECU = new List<IElement>();

            // Parameters are built last. CreateParameters hands m_SendMessage to each parameter,
            // so it runs after the base constructor has received the callback.
            CreateParameters();
        }

        /// <summary>
        /// Restores the state of the <see cref="Cluster"/>
        /// from the specified serialization information objects.
        /// </summary>
        /// <param name="info"> The serialization information.</param> 
        /// <param name="context"> The stream context.</param>
        /// <exception cref="SerializationException"/>
        /// <block>
        /// Exception Type: SerializationException
        /// </block>
        public Cluster(SerializationInfo info, StreamingContext context)
            :base(info, context)
        {
            // Any failure in this block ends in the catch and surfaces as a bare
            // SerializationException. That includes a missing list key, for which GetValue throws,
            // a bad cast, and a conversion overflow.
            try
            {
                // The link lists come back as saved. Their entries are not linked back to this
                // cluster until RebuildInterconnections runs.
                m_Root = (IList<IElement>)info.GetValue("m_Root", typeof(IList<IElement>));
                m_Channel = (IList<IElement>)info.GetValue("m_Channel", typeof(IList<IElement>));
                // The cast to IList<IElement> needs the stored object to implement that interface.
                // A mismatch throws and is turned into a SerializationException by the catch.
                m_ECU = (IList<IElement>)info.GetValue("m_ECU", typeof(IList<IElement>));

                // CreateParameters must run before the lookups below, because each branch writes
                // to a parameter field that is null until this call. Any saved value that is
                // missing keeps the default set here, which is null for most parameters and NONE
                // for BitCountingPolicy.
                CreateParameters();
                // One out variable is reused for every lookup. Each TryGetValue overwrites it, so
                // no value leaks from one key to the next.
                object value;
                // A fixed en-US culture makes text values convert the same on every machine. For
                // example, the text "0.5" becomes the double 0.5, while a culture that uses the
                // point as a group separator would not read it that way.
                IFormatProvider provider = CultureInfo.GetCultureInfo("en-US");

                // Each lookup uses the inherited table of saved values, keyed by the field name
                // used in GetObjectData. A missing key or a null value skips the assignment, so
                // the parameter keeps its null default.
                if (m_DeserializedParametes.TryGetValue("m_LongNameEn", out value) &&
                    value != null)
                {
                    // Convert.ToString with the provider turns the stored object into text. A
                    // stored string passes through unchanged, and a stored number is formatted
                    // with en-US rules.
                    m_LongNameEn.Value = Convert.ToString(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_LongNameDe", out value) &&
                    value != null)
                {
                    m_LongNameDe.Value = Convert.ToString(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_DescriptionEn", out value) &&
                    value != null)
                {
                    m_DescriptionEn.Value = Convert.ToString(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_DescriptionDe", out value) &&
                    value != null)
                {
                    m_DescriptionDe.Value = Convert.ToString(value, provider);
                }
                // BitCountingPolicy treats null differently from the others. A present key with a
                // null value sets NONE explicitly, and a missing key skips the block and leaves
                // the NONE default, so both paths end at NONE.
                if (m_DeserializedParametes.TryGetValue("m_BitCountingPolicy", out value))
                {
                    if (value != null)
                    {
                        // This is a direct cast, not a Convert call. The stored object must unbox
                        // to EBitCountingPolicyType or to its exact underlying type, and anything
                        // else throws and becomes a SerializationException.
                        m_BitCountingPolicy.Value = (EBitCountingPolicyType)value;
                    }
                    else
                    {
                        // A saved null, which GetObjectData writes when the policy was cleared, is
                        // mapped back to NONE rather than left as null.
                        m_BitCountingPolicy.Value = EBitCountingPolicyType.NONE;
                    }

                }
                if (m_DeserializedParametes.TryGetValue("m_gdBit", out value) && value != null)
                {
                    m_gdBit.Value = Convert.ToDouble(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_Speed", out value) && value != null)
                {
                    m_Speed.Value = Convert.ToDouble(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_NumberOfStaticCycles", out value) && value != null)
                {
                    // NumberOfStaticCycles, like NumberOfDynamicCycles and NumberOfCycles, is an
                    // int. A stored double is rounded to the nearest integer, with halves going to
                    // the even neighbour, so 2.5 becomes 2 and 3.5 becomes 4.
                    m_NumberOfStaticCycles.Value = Convert.ToInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_StaticPartLength", out value) && value != null)
                {
                    // The part lengths are doubles, so fractional values such as 12.75 survive the
                    // round trip without rounding.
                    m_StaticPartLength.Value = Convert.ToDouble(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_NumberOfDynamicCycles", out value) && value != null)
                {
                    m_NumberOfDynamicCycles.Value = Convert.ToInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_DynamicPartLength", out value) && value != null)
                {
                    m_DynamicPartLength.Value = Convert.ToDouble(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdMacrotick", out value) && value != null)
                {
                    m_gdMacrotick.Value = Convert.ToDouble(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gColdStartAttempts", out value) && value != null)
                {
                    // From here most timing parameters are uint. Convert.ToUInt32 throws
                    // OverflowException for a negative value such as -1 or for one above
                    // 4294967295, and that ends as a SerializationException for the whole cluster.
                    m_gColdStartAttempts.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdActionPointOffset", out value) && value != null)
                {
                    m_gdActionPointOffset.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdDynamicSlotIdlePhase", out value) && value != null)
                {
                    m_gdDynamicSlotIdlePhase.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdMinislot", out value) && value != null)
                {
                    // A stored double here is rounded like the int parameters, so 4.5 becomes 4
                    // before it is stored as uint.
                    m_gdMinislot.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gNumberOfMinislots", out value) && value != null)
                {
                    m_gNumberOfMinislots.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdMinislotActionPointOffset", out value) && value != null)
                {
                    m_gdMinislotActionPointOffset.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdNIT", out value) && value != null)
                {
                    m_gdNIT.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdStaticSlot", out value) && value != null)
                {
                    m_gdStaticSlot.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdSymbolWindow", out value) && value != null)
                {
                    m_gdSymbolWindow.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdTSSTransmitter", out value) && value != null)
                {
                    m_gdTSSTransmitter.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdWakeupSymbolTxIdle", out value) && value != null)
                {
                    m_gdWakeupSymbolTxIdle.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdWakeupSymbolTxLow", out value) && value != null)
                {
                    m_gdWakeupSymbolTxLow.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdWakeupSymbolRxIdle", out value) && value != null)
                {
                    m_gdWakeupSymbolRxIdle.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdWakeupSymbolRxLow", out value) && value != null)
                {
                    m_gdWakeupSymbolRxLow.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdWakeupSymbolRxWindow", out value) && value != null)
                {
                    m_gdWakeupSymbolRxWindow.Value = Convert.ToUInt32(value, provider);
                }
                // GetObjectData writes gdCASRxLowMax near the end while it is read here among the
                // timing values. The order does not matter because each entry is found by its key.
                if (m_DeserializedParametes.TryGetValue("m_gdCASRxLowMax", out value) && value != null)
                {
                    m_gdCASRxLowMax.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gMacroPerCycle", out value) && value != null)
                {
                    // gMacroPerCycle is converted independently of gdMacrotick and gdCycle. No
                    // consistency between them is checked here.
                    m_gMacroPerCycle.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gMaxWithoutClockCorrectionPassive", out value) && value != null)
                {
                    m_gMaxWithoutClockCorrectionPassive.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gMaxWithoutClockCorrectionFatal", out value) && value != null)
                {
                    m_gMaxWithoutClockCorrectionFatal.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gNetworkManagementVectorLength", out value) && value != null)
                {
                    m_gNetworkManagementVectorLength.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gNumberOfStaticSlots", out value) && value != null)
                {
                    m_gNumberOfStaticSlots.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gOffsetCorrectionStart", out value) && value != null)
                {
                    m_gOffsetCorrectionStart.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gPayloadLengthStatic", out value) && value != null)
                {
                    m_gPayloadLengthStatic.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gSyncNodeMax", out value) && value != null)
                {
                    m_gSyncNodeMax.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gMaxPayloadLengthDynamic", out value) && value != null)
                {
                    // This is the last uint lookup of the timing block; the remaining lookups mix
                    // string, int, uint and double conversions.
                    m_gMaxPayloadLengthDynamic.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_PhysicalLayer", out value) && value != null)
                {
                    // PhysicalLayer, SingleChannelCRCSelection, XCPMasterNodeId, Physical and
                    // PhysicalVersion are all stored as text. A saved number such as 1 comes back
                    // as the string "1".
                    m_PhysicalLayer.Value = Convert.ToString(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_SingleChannelCRCSelection", out value) && value != null)
                {
                    m_SingleChannelCRCSelection.Value = Convert.ToString(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gListenNoise", out value) && value != null)
                {
                    // gListenNoise is a uint, so it follows the same overflow rule as the timing
                    // block above.
                    m_gListenNoise.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_NumberOfCycles", out value) && value != null)
                {
                    // NumberOfCycles is read after the string parameters but is an int like the
                    // other cycle counts. For example, a stored 7.5 becomes 8 under
                    // round-half-to-even.
                    m_NumberOfCycles.Value = Convert.ToInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdCycle", out value) && value != null)
                {
                    // gdCycle is a double and is restored separately from the int cycle counts;
                    // nothing here derives one from the other.
                    m_gdCycle.Value = Convert.ToDouble(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gMacroInitialOffset", out value) && value != null)
                {
                    m_gMacroInitialOffset.Value = Convert.ToUInt32(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_gdSampleClockPeriod", out value) && value != null)
                {
                    // gdSampleClockPeriod is the last double parameter. It uses the same en-US
                    // parsing as gdBit and gdCycle.
                    m_gdSampleClockPeriod.Value = Convert.ToDouble(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_XCPMasterNodeId", out value) && value != null)
                {
                    // XCPMasterNodeId is kept as a string, so an Id of any form is restored
                    // without numeric conversion.
                    m_XCPMasterNodeId.Value = Convert.ToString(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_Physical", out value) && value != null)
                {
                    m_Physical.Value = Convert.ToString(value, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_PhysicalVersion", out value) && value != null)
                {
                    m_PhysicalVersion.Value = Convert.ToString(value, provider);
                }
            }
            catch
            {
                // The original exception is not attached. The caller learns only that this cluster
                // failed to load, not which key or conversion caused it.
                throw new SerializationException();
            }
        }

        /// <summary>
        /// Rebuild interconnections between elements after deserialization.
        /// </summary>
        /// <param name="sendMessage">The callback delegate used to send messages to the message queue.</param>
        public override void RebuildInterconnections(SendMessage sendMessage)
        {
            // The base links are restored first. Then the root, channel and control unit lists
            // loaded from the saved data are re-linked to this cluster in both directions.
            base.RebuildInterconnections(sendMessage);
            // Root entries go to the parent helper, and the Channel and ECU entries go to the
            // child helper. This matches the directions GetParents and GetChildren report.
            AddListToParents(m_Root);
            AddListToChildren(m_Channel);
            AddListToChildren(m_ECU);
        }

        /// <summary>
        /// Create the parameters of the cluster <see cref="Cluster"/>
        /// </summary>
        protected void CreateParameters()
        {    
            // Each parameter is built from its Id, its value type, a default, a false flag and the
            // message callback, then added to the inherited collection under that Id. Keeping each
            // pair together makes every field reachable through the collection as well as
            // directly.
            m_LongNameEn = new Parameter("LongNameEn", typeof (string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_LongNameEn.Id, m_LongNameEn);
            m_LongNameDe = new Parameter("LongNameDe", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_LongNameDe.Id, m_LongNameDe);
            m_DescriptionEn = new Parameter("DescriptionEn", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DescriptionEn.Id, m_DescriptionEn);
            m_DescriptionDe = new Parameter("DescriptionDe", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DescriptionDe.Id, m_DescriptionDe);
            // BitCountingPolicy is the only parameter with a non-null default. Its NONE matches
            // the value the deserialization constructor uses for a saved null.
            m_BitCountingPolicy = new Parameter("BitCountingPolicy", typeof(EBitCountingPolicyType),EBitCountingPolicyType.NONE, false, m_SendMessage);
            m_ParametersCollection.Add(m_BitCountingPolicy.Id, m_BitCountingPolicy);


            // The remaining parameters all start at null until a caller or the deserialization
            // constructor assigns a value. A parameter that was never set is saved as null and
            // skipped again on load.
            m_gdBit = new Parameter("gdBit", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdBit.Id, m_gdBit);
            m_Speed = new Parameter("Speed", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_Speed.Id, m_Speed);
            // The value types declared here must match the conversions in the deserialization
            // constructor. That means int for NumberOfStaticCycles, NumberOfDynamicCycles and
            // NumberOfCycles, and double for gdBit, Speed, both part lengths, gdMacrotick, gdCycle
            // and gdSampleClockPeriod.
            m_NumberOfStaticCycles = new Parameter("NumberOfStaticCycles", typeof(int), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_NumberOfStaticCycles.Id, m_NumberOfStaticCycles);
            m_StaticPartLength = new Parameter("StaticPartLength", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_StaticPartLength.Id, m_StaticPartLength);
            m_NumberOfDynamicCycles = new Parameter("NumberOfDynamicCycles", typeof(int), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_NumberOfDynamicCycles.Id, m_NumberOfDynamicCycles);
            m_DynamicPartLength = new Parameter("DynamicPartLength", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_DynamicPartLength.Id, m_DynamicPartLength);
            m_gdMacrotick = new Parameter("gdMacrotick", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdMacrotick.Id, m_gdMacrotick);
            // From gColdStartAttempts to gMaxPayloadLengthDynamic, every parameter is a uint, read
            // back with Convert.ToUInt32.
            m_gColdStartAttempts = new Parameter("gColdStartAttempts", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gColdStartAttempts.Id, m_gColdStartAttempts);
            m_gdActionPointOffset = new Parameter("gdActionPointOffset", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdActionPointOffset.Id, m_gdActionPointOffset);
            m_gdDynamicSlotIdlePhase = new Parameter("gdDynamicSlotIdlePhase", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdDynamicSlotIdlePhase.Id, m_gdDynamicSlotIdlePhase);
            m_gdMinislot = new Parameter("gdMinislot", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdMinislot.Id, m_gdMinislot);
            m_gNumberOfMinislots = new Parameter("gNumberOfMinislots", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gNumberOfMinislots.Id, m_gNumberOfMinislots);
            m_gdMinislotActionPointOffset = new Parameter("gdMinislotActionPointOffset", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdMinislotActionPointOffset.Id, m_gdMinislotActionPointOffset);
            m_gdNIT = new Parameter("gdNIT", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdNIT.Id, m_gdNIT);
            m_gdStaticSlot = new Parameter("gdStaticSlot", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdStaticSlot.Id, m_gdStaticSlot);
            m_gdSymbolWindow = new Parameter("gdSymbolWindow", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdSymbolWindow.Id, m_gdSymbolWindow);
            m_gdTSSTransmitter = new Parameter("gdTSSTransmitter", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdTSSTransmitter.Id, m_gdTSSTransmitter);
            m_gdWakeupSymbolTxIdle = new Parameter("gdWakeupSymbolTxIdle", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdWakeupSymbolTxIdle.Id, m_gdWakeupSymbolTxIdle);
            m_gdWakeupSymbolTxLow = new Parameter("gdWakeupSymbolTxLow", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdWakeupSymbolTxLow.Id, m_gdWakeupSymbolTxLow);
            m_gdWakeupSymbolRxIdle = new Parameter("gdWakeupSymbolRxIdle", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdWakeupSymbolRxIdle.Id, m_gdWakeupSymbolRxIdle);
            m_gdWakeupSymbolRxLow = new Parameter("gdWakeupSymbolRxLow", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdWakeupSymbolRxLow.Id, m_gdWakeupSymbolRxLow);
            m_gdWakeupSymbolRxWindow = new Parameter("gdWakeupSymbolRxWindow", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdWakeupSymbolRxWindow.Id, m_gdWakeupSymbolRxWindow);
            m_gdCASRxLowMax = new Parameter("gdCASRxLowMax", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdCASRxLowMax.Id, m_gdCASRxLowMax);
            m_gMacroPerCycle = new Parameter("gMacroPerCycle", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gMacroPerCycle.Id, m_gMacroPerCycle);
            m_gMaxWithoutClockCorrectionPassive = new Parameter("gMaxWithoutClockCorrectionPassive", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gMaxWithoutClockCorrectionPassive.Id, m_gMaxWithoutClockCorrectionPassive);
            m_gMaxWithoutClockCorrectionFatal = new Parameter("gMaxWithoutClockCorrectionFatal", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gMaxWithoutClockCorrectionFatal.Id, m_gMaxWithoutClockCorrectionFatal);
            m_gNetworkManagementVectorLength = new Parameter("gNetworkManagementVectorLength", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gNetworkManagementVectorLength.Id, m_gNetworkManagementVectorLength);
            m_gNumberOfStaticSlots = new Parameter("gNumberOfStaticSlots", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gNumberOfStaticSlots.Id, m_gNumberOfStaticSlots);
            m_gOffsetCorrectionStart = new Parameter("gOffsetCorrectionStart", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gOffsetCorrectionStart.Id, m_gOffsetCorrectionStart);
            m_gPayloadLengthStatic = new Parameter("gPayloadLengthStatic", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gPayloadLengthStatic.Id, m_gPayloadLengthStatic);
            m_gSyncNodeMax = new Parameter("gSyncNodeMax", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gSyncNodeMax.Id, m_gSyncNodeMax);
            m_gMaxPayloadLengthDynamic = new Parameter("gMaxPayloadLengthDynamic", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gMaxPayloadLengthDynamic.Id, m_gMaxPayloadLengthDynamic);
            // The string parameters start at null like the numeric ones. Only a non-null saved
            // text replaces that default on load.
            m_PhysicalLayer = new Parameter("PhysicalLayer", typeof (string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_PhysicalLayer.Id, m_PhysicalLayer);
            m_SingleChannelCRCSelection = new Parameter("SingleChannelCRCSelection", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_SingleChannelCRCSelection.Id, m_SingleChannelCRCSelection);
            // NumberOfCycles is created here, after the string parameters, although its field is
            // declared near the other cycle counts. The collection is keyed by Id, so creation
            // order has no effect on lookups.
            m_NumberOfCycles = new Parameter("NumberOfCycles", typeof(int), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_NumberOfCycles.Id, m_NumberOfCycles);
            m_gdCycle = new Parameter("gdCycle", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdCycle.Id, m_gdCycle);
            m_gListenNoise = new Parameter("gListenNoise", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gListenNoise.Id, m_gListenNoise);
            m_gMacroInitialOffset = new Parameter("gMacroInitialOffset", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gMacroInitialOffset.Id, m_gMacroInitialOffset);
            m_gdSampleClockPeriod = new Parameter("gdSampleClockPeriod", typeof(double), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_gdSampleClockPeriod.Id, m_gdSampleClockPeriod);
            m_XCPMasterNodeId = new Parameter("XCPMasterNodeId", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_XCPMasterNodeId.Id, m_XCPMasterNodeId);
            m_Physical = new Parameter("Physical", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_Physical.Id, m_Physical);
            m_PhysicalVersion = new Parameter("PhysicalVersion", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_PhysicalVersion.Id, m_PhysicalVersion);

        }

        #region Public methods

        /// <summary>
        /// The permission demand requires callers to hold serialization formatter permission before
        /// the cluster's state is handed out.
        /// </summary>
        [SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand,
        SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The link lists are stored as whole objects, so the formatter also writes the
            // elements they hold. Each key here has a matching read in the deserialization
            // constructor, and renaming either side breaks loading.
            info.AddValue("m_Root", m_Root);
            info.AddValue("m_Channel", m_Channel);
            info.AddValue("m_ECU", m_ECU);
            // Only each parameter's Value is written, not the parameter object. The
            // deserialization constructor rebuilds the objects with CreateParameters and copies
            // the values back by key.
            info.AddValue("m_LongNameEn", m_LongNameEn.Value);
            info.AddValue("m_LongNameDe", m_LongNameDe.Value);
            info.AddValue("m_DescriptionEn", m_DescriptionEn.Value);
            info.AddValue("m_DescriptionDe", m_DescriptionDe.Value);
            info.AddValue("m_BitCountingPolicy", m_BitCountingPolicy.Value);
            info.AddValue("m_gdBit", m_gdBit.Value);
            info.AddValue("m_Speed", m_Speed.Value);
            info.AddValue("m_NumberOfStaticCycles", m_NumberOfStaticCycles.Value);
            info.AddValue("m_StaticPartLength", m_StaticPartLength.Value);
            info.AddValue("m_NumberOfDynamicCycles", m_NumberOfDynamicCycles.Value);
            info.AddValue("m_DynamicPartLength", m_DynamicPartLength.Value);
            info.AddValue("m_gdMacrotick", m_gdMacrotick.Value);
            info.AddValue("m_gColdStartAttempts", m_gColdStartAttempts.Value);
            info.AddValue("m_gdActionPointOffset", m_gdActionPointOffset.Value);
            info.AddValue("m_gdDynamicSlotIdlePhase", m_gdDynamicSlotIdlePhase.Value);
            info.AddValue("m_gdMinislot", m_gdMinislot.Value);
            info.AddValue("m_gNumberOfMinislots", m_gNumberOfMinislots.Value);
            info.AddValue("m_gdMinislotActionPointOffset", m_gdMinislotActionPointOffset.Value);
            info.AddValue("m_gdNIT", m_gdNIT.Value);
            info.AddValue("m_gdStaticSlot", m_gdStaticSlot.Value);
            info.AddValue("m_gdSymbolWindow", m_gdSymbolWindow.Value);
            info.AddValue("m_gdTSSTransmitter", m_gdTSSTransmitter.Value);
            info.AddValue("m_gdWakeupSymbolTxIdle", m_gdWakeupSymbolTxIdle.Value);
            info.AddValue("m_gdWakeupSymbolTxLow", m_gdWakeupSymbolTxLow.Value);
            info.AddValue("m_gdWakeupSymbolRxIdle", m_gdWakeupSymbolRxIdle.Value);
            info.AddValue("m_gdWakeupSymbolRxLow", m_gdWakeupSymbolRxLow.Value);
            info.AddValue("m_gdWakeupSymbolRxWindow", m_gdWakeupSymbolRxWindow.Value);
            info.AddValue("m_gMacroPerCycle", m_gMacroPerCycle.Value);
            info.AddValue("m_gMaxWithoutClockCorrectionPassive", m_gMaxWithoutClockCorrectionPassive.Value);
            info.AddValue("m_gMaxWithoutClockCorrectionFatal", m_gMaxWithoutClockCorrectionFatal.Value);
            info.AddValue("m_gNetworkManagementVectorLength", m_gNetworkManagementVectorLength.Value);
            info.AddValue("m_gNumberOfStaticSlots", m_gNumberOfStaticSlots.Value);
            info.AddValue("m_gOffsetCorrectionStart", m_gOffsetCorrectionStart.Value);
            info.AddValue("m_gPayloadLengthStatic", m_gPayloadLengthStatic.Value);
            info.AddValue("m_gSyncNodeMax", m_gSyncNodeMax.Value);
            info.AddValue("m_gMaxPayloadLengthDynamic", m_gMaxPayloadLengthDynamic.Value);
            info.AddValue("m_PhysicalLayer", m_PhysicalLayer.Value);
            info.AddValue("m_SingleChannelCRCSelection", m_SingleChannelCRCSelection.Value);
            info.AddValue("m_NumberOfCycles", m_NumberOfCycles.Value);
            info.AddValue("m_gdCycle", m_gdCycle.Value);
            info.AddValue("m_gListenNoise", m_gListenNoise.Value);
            // gdCASRxLowMax is written here out of field order. That is harmless, because reading
            // is by key.
            info.AddValue("m_gdCASRxLowMax", m_gdCASRxLowMax.Value);
            info.AddValue("m_gMacroInitialOffset", m_gMacroInitialOffset.Value);
            info.AddValue("m_gdSampleClockPeriod", m_gdSampleClockPeriod.Value);
            info.AddValue("m_XCPMasterNodeId", m_XCPMasterNodeId.Value);
            info.AddValue("m_Physical", m_Physical.Value);
            info.AddValue("m_PhysicalVersion", m_PhysicalVersion.Value);

            // Base
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Returns the stored list itself, not a copy. An ECU or Channel request gets the live
        /// list, and any other type, including Root, throws rather than returning an empty list.
        /// </summary>
        public override IList<IElement> GetChildren(EElementType childType)
        {
            switch (childType)
            {
                case EElementType.ECU:
                    return m_ECU;
                case EElementType.Channel:
                    return m_Channel;
            }
            // Reached only when the switch found no match, so every unsupported child type throws
            // IncorrectElementTypeException.
            throw new IncorrectElementTypeException(childType);
        }

        public override IList<IElement> GetParents(EElementType parentType)
        {
            switch (parentType)
            {
                case EElementType.Root:
                    // Returns the live m_Root list. Adding to it directly bypasses the base
                    // registration that RegisterParent performs.
                    return m_Root;
            }
            // The root is the only valid parent type. Any other type throws.
            throw new IncorrectElementTypeException(parentType);
        }

        /// <summary>
        /// Adds the child to the list for its type, then lets the base record it. For an
        /// unsupported type the throw happens before the base call, so neither this class nor the
        /// base records the child.
        /// </summary>
        public override void RegisterChild(IElementSuperUser childElement)
        {
            // childElement is converted with as, so the list stores the same object viewed as
            // IElement.
            IElement childNode = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.ECU:
                    // Duplicates are not checked, so registering the same ECU twice adds two
                    // entries, and UnregisterChild must then be called twice to clear it.
                    m_ECU.Add(childNode);
                    break;
                case EElementType.Channel:
                    m_Channel.Add(childNode);
                    break;

                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }

            // The base registration runs after the list update, so the child is already in the
            // type-specific list when the base records it.
            base.RegisterChild(childElement);
        }

        /// <summary>
        /// Mirrors RegisterChild by removing the child from its type's list and then unregistering
        /// it in the base. Remove drops only the first matching entry and leaves the list unchanged
        /// when the child is absent, and the base call still runs in that case.
        /// </summary>
        public override void UnregisterChild(IElementSuperUser childElement)
        {
            IElement childNode = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.ECU:
                    m_ECU.Remove(childNode);
                    break;
                case EElementType.Channel:
                    m_Channel.Remove(childNode);
                    break;
                default:
                    // Any type other than ECU or Channel throws here, before the base call,
                    // matching RegisterChild.
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }

            base.UnregisterChild(childElement);
        }

        public override void RegisterParent(IElementSuperUser parentElement)
        {
            IElement parentNode = parentElement as IElement;
            // The type is checked before the base registration, so a parent that is not the root
            // throws and nothing is recorded.
            switch (parentElement.Type)
            {
                case EElementType.Root:
                    // Duplicates are not checked, so registering the same root twice adds it
                    // twice.
                    m_Root.Add(parentNode);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            // m_Root already holds the parent when the base registration runs.
            base.RegisterParent(parentElement);

        }

        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            IElement parentNode = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.Root:
                    // Only the first occurrence is removed. If the root is absent, the list
                    // stays unchanged and the base still unregisters it.
                    m_Root.Remove(parentNode);
                    break;
                default:
                    // Any non-root parent throws before the base call, matching RegisterParent, so
                    // nothing is unregistered for it.
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.UnregisterParent(parentElement);

        }
        #endregion
    }
}
