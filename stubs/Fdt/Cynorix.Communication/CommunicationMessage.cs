// Stand-in for Cynorix.Communication.CommunicationMessage, the FDT 2 base of every communication message (only what the parts call).
using System;
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class CommunicationMessage
    {
        [DataMember]
        public Guid CommunicationReference { get; set; }
    }
}
