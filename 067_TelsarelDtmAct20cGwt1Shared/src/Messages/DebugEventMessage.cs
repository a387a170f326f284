namespace Telsarel.Dtm.Act20cGwt1.Shared.Messages
{
    using System.Runtime.Serialization;
    using Cynorix.Dtm;

    /// <summary>
    /// Message for debug events
    /// </summary>
    [DataContract]
    public class DebugEventMessage : DtmEventMessage
    {
        /// <summary>
        /// child communication info
        /// </summary>
        [DataMember(IsRequired = false)]
        public ChildCommunicationInfo ChildCommunicationInfo { get; set; }
    }
}
