namespace Telsarel.Dtm.Act20cGwt1.Shared.Messages
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class for ChildCommunicationInfo debug event
    /// </summary>
    [DataContract]
    public class ChildCommunicationInfo
    {
        /// <summary>
        /// device address
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte Address { get; set; }

        /// <summary>
        /// duration [ms]
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Duration { get; set; }

        /// <summary>
        /// response timestamp
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// failed requests
        /// </summary>
        [DataMember(IsRequired = true)]
        public ulong FailedRequests { get; set; }

        /// <summary>
        /// failed sdo requests
        /// </summary>
        [DataMember(IsRequired = true)]
        public ulong FailedSdoRequests { get; set; }
    }
}
