// Stand-in for Cynorix.Communication.DisconnectRequest, the FDT 2 message that closes a connection (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public class DisconnectRequest : FdtDatatype<DisconnectRequest>
    {
        [DataMember]
        public Guid CommunicationReference { get; set; }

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
    }
}
