using System.Runtime.Serialization;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    /// <summary>
    /// Describes who currently has the device lock
    /// </summary>
    [DataContract]
    public enum DeviceLockState
    {
        /// <summary>
        /// Locking service is uninitialized or the current state cannot be detected
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// Current dataset is unlocked
        /// </summary>
        [EnumMember]
        Unlocked,

        /// <summary>
        /// This dtm has the lock for current dataset
        /// </summary>
        [EnumMember]
        LockedByThisDtm,

        /// <summary>
        /// The current dataset is locked by other dtm instance
        /// </summary>
        [EnumMember]
        LockedByOtherDtm
    }
}
