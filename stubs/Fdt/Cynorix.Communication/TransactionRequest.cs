// Stand-in for Cynorix.Communication.TransactionRequest, an FDT 2 communication message (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public class TransactionRequest : FdtDatatype<TransactionRequest>
    {
        [DataMember]
        public Guid CommunicationReference { get; set; }

        /// <summary>Gets or sets the transaction id that pairs a response with its request.</summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// A request without a transaction id cannot be answered: it fails verification.
        /// </summary>
        public virtual void Verify()
        {
            if (string.IsNullOrEmpty(Id))
            {
                throw new VerifyException(GetType().Name + ": the transaction id is not set.");
            }
        }
        /// <summary>The communication (connection) this message belongs to.</summary>
    }
}
