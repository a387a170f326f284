// Stand-in for Cynorix.Communication.CommunicationMessage, the FDT 2 base of every communication message (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class CommunicationMessage<T> : FdtDatatype<T> where T : CommunicationMessage<T>
    {
        [DataMember]
        public Guid CommunicationReference { get; set; }
    }
}
