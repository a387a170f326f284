namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Communication State
    /// </summary>
    [DataContract]
    public enum CommunicationState
    {
        /// <summary>
        /// Communication is Stopped
        /// </summary>
        [EnumMember]
        Stopped,

        /// <summary>
        /// Communication is Running
        /// </summary>
        [EnumMember]
        Running,

        /// <summary>
        /// Communication is Stopping
        /// </summary>
        [EnumMember]
        Stopping,

        /// <summary>
        /// Communication is disturbed
        /// </summary>
        [EnumMember]
        Disturbed,
    }
}
