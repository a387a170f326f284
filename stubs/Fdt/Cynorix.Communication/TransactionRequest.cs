// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class TransactionRequest
    {
        /// <summary>The communication (connection) this message belongs to.</summary>
        [DataMember]
        public Guid CommunicationReference { get; set; }

        /// <summary>Pairs a response with its request.</summary>
        [DataMember]
        public string Id { get; set; }
    }
}
