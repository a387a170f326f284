namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Device Lock State
    /// </summary>
    [DataContract]
    public enum DeviceLockState
    {
        /// <summary>
        /// State is unknown
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// Device is unlocked
        /// </summary>
        [EnumMember]
        Unlocked,

        /// <summary>
        /// Device is locked by this DTM
        /// </summary>
        [EnumMember]
        LockedByThisDtm,

        /// <summary>
        /// Device is locked by other DTM
        /// </summary>
        [EnumMember]
        LockedByOtherDtm,
    }
}
