namespace torneTec.FlexRayMM.FlexRayDataModel.Interfaces
{
    /// <summary>
    /// The type of an element: one member per element type that a data structure creates, and
    /// the root.
    /// </summary>
    public enum EElementType
    {
        Root,
        Cluster,
        ECU,
        CommunicationController,
        Channel,
        InPort,
        OutPort,
        ECUDiagnosticAddress,
        ECUCoding,
        ECUFrame,
        ECUSignal,
        ECUSignalInstance,
        ECUFrameMultiplexer,
        ECUSubFrame,
        ECUAbsolutelyScheduledTiming,
        ECULPDU,
        HILApplicationTask,
        HILCCBuffer,
        HILCommunicationTask,
        HILGroundStateTask,
        HILFrame,
        HILInPort,
        HILOutPort,
        HILSignal,
        HILSignalInstance,
        HILLPDU
    }

    /// <summary>
    /// The kind of a data structure, which decides the element types it accepts beyond the
    /// general ones.
    /// </summary>
    public enum EDataStructureType
    {
        EDataStructureType_Declaration,
        EDataStructureType_HILAPI
    }

    public enum EBitCountingPolicyType { NONE }

    public enum EBufferDirection { Transmit }

    public enum EBufferTransmissionMode { Continuous }

    public enum EBufferingType { Single }

    public enum EDataTypeTypes { unknown }

    public enum EFrameContentType { NULLFrame }

    public enum EFrameTriggeringType { CycleAndSlot }

    public enum EStartupSyncMode { Manual }

    public enum ESubPDUType { Static }

    public enum ESupportedBoardType { Unknown }

    public enum ESupportedCCType { Unknown }

    public enum ESupportedIOBoardType { none }

    public enum ETransmissionMode { Continuous }

    public enum ECommunciationTaskType { }

    public enum EFrameDirection { }

    public enum EFlexRayKeySlotType { }

    public enum EEndianessType { }

    public enum EDataTypes { }

    public enum ECodedToPhysConversionType { }

    public enum EIntervalType { }

    public enum EDiagnosticAddressType { }

    public enum EECUSendingBehavior { }

    public enum ESystemState { }

    public enum ESignalType { }
}
