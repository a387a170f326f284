using System.Runtime.Serialization;

namespace Telsarel.CANopen.DataTypes.PrivateMessages
{
    /// <summary>
    /// All data section types.
    /// </summary>
    [DataContract]
    public enum DataSection
    {
        /// <summary>
        /// Process data.
        /// </summary>
        [EnumMember]
        ProcessData,

        /// <summary>
        /// Process alarm bits.
        /// </summary>
        [EnumMember]
        ProcessAlarmBits,

        /// <summary>
        /// Ne107 device status.
        /// </summary>
        [EnumMember]
        Ne107DeviceStatus,

        /// <summary>
        /// Ne107 primary diagnoses.
        /// </summary>
        [EnumMember]
        Ne107PrimaryDiagnoses,

        /// <summary>
        /// Identification string.
        /// </summary>
        [EnumMember]
        IdentificationString,

        /// <summary>
        /// Device tag.
        /// </summary>
        [EnumMember]
        DeviceTag,

        /// <summary>
        /// Condition monitoring.
        /// </summary>
        [EnumMember]
        ConditionMonitoring,

        /// <summary>
        /// Condition monitoring reset bits.
        /// </summary>
        [EnumMember]
        ConditionMonitoringResetBits,
        [EnumMember]
        RxPdo,
        [EnumMember]
        RxPdo2,
        [EnumMember]
        RxPdo3,
        [EnumMember]
        RxPdo4,
        [EnumMember]
        TxPdo,
        [EnumMember]
        TxPdo2,
        [EnumMember]
        TxPdo3,
        [EnumMember]
        TxPdo1CmSpecific
    }

    /// <summary>
    /// One bus mapping entry, addressed by Index and SubIndex, returned in
    /// GetBusMappingInfoResponse.MappingInfos.
    /// </summary>
    [DataContract]
    public class MappingInfo
    {
        /// <summary>
        /// Index and SubIndex use the same widths as the SDO requests, ushort and byte, so an entry
        /// can be passed straight to an upload or download.
        /// </summary>
        [DataMember]
        public ushort Index { get; set; }

        [DataMember]
        public byte SubIndex { get; set; }

        [DataMember]
        public string GroupLabel { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// Serialized by enum member name, so renaming a DataSection member breaks exchange with
        /// peers that use the old name.
        /// </summary>
        [DataMember]
        public DataSection DataSection { get; set; }

        /// <summary>
        /// Width in bits, not bytes.
        /// </summary>
        [DataMember]
        public uint NumberOfBits { get; set; }

        [DataMember]
        public string DataType { get; set; }

        [DataMember]
        public bool IsHidden { get; set; }
    }
}
