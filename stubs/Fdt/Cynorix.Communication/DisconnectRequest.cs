// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class DisconnectRequest
    {
        [DataMember]
        public Guid CommunicationReference { get; set; }

        /// <summary>True: transactions still pending on the connection are aborted.</summary>
        [DataMember]
        public bool AbortPendingTransactions { get; set; }
    }
}
