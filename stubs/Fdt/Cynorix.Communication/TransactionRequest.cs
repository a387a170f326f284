// Stands in for the FDT 2 standard's Cynorix.Communication.TransactionRequest: the base of a
// protocol's transaction request, named by the id of its asynchronous transaction.
using System.Runtime.Serialization;
using Fdt;
using System;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class TransactionRequest : CommunicationMessage
    {
        [DataMember(IsRequired = true)]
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
        [DataMember]
        public Guid CommunicationReference { get; set; }
    }
}
