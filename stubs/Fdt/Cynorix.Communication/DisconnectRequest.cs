// Stands in for the FDT 2 standard's Cynorix.Communication.DisconnectRequest: the base of a
// protocol's request to close a connection.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public class DisconnectRequest : CommunicationMessage
    {

        /// <summary>
        /// True asks that the connection's pending transactions be aborted.
        /// </summary>
        [DataMember]
        public bool AbortPendingTransactions { get; set; }

        /// <summary>
        /// A request that names no connection fails verification.
        /// </summary>
        public virtual void Verify()
        {
            if (CommunicationReference == Guid.Empty)
            {
                throw new VerifyException(GetType().Name + ": the communication reference is not set.");
            }
        }
        [DataMember]
        public Guid CommunicationReference { get; set; }
    }
}
