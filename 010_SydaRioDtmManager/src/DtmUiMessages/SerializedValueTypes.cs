using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
    /// <summary>
    /// The user request can be cancelled in the Frame
    /// </summary>
    [DataContract]
    public enum CancellableUiRequest
    {
        /// <summary>
        /// Numeric values are fixed at 0 and 1 so serialized messages keep their meaning.
        /// </summary>
        [EnumMember] No = 0,
        [EnumMember] Yes
    }

    /// <summary>
    /// Represents the value type after serialization process.
    /// </summary>
    public enum SerializedValueType
    {
        /// <summary>
        /// Explicit numbers belong to the serialized form; existing members must not be renumbered.
        /// </summary>
        None = 0,
        Integer = 1,
        Double = 2,
        String = 3,
        Enumerator = 4,
        Bool = 5,
        Float = 6,
        Long = 7,
        Byte = 8,
        UInteger = 9,
        ULong = 10,
        DateTime = 11,
        TimeSpan = 12,
        ByteArray = 13,
        BitArray = 14
    }
}

namespace SydaRio.DtmManager.FdtIntegration
{
    /// <summary>
    /// Indicates whether the audit trail is supported.
    /// </summary>
    public enum SupportedAuditTrail
    {
        /// <summary>
        /// Zero means not supported, which is also the default value of the enum.
        /// </summary>
        NotSupported = 0,
        Supported
    }
}
