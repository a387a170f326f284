// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class ConnectRequest
    {
        /// <summary>The protocol the connection is asked for.</summary>
        [DataMember]
        public abstract Guid ProtocolId { get; }

        /// <summary>The system tag of the DTM that connects.</summary>
        [DataMember]
        public Guid DtmSystemTag { get; set; }
    }
}
