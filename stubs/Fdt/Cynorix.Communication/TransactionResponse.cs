// Stands in for the FDT 2 standard's Cynorix.Communication.TransactionResponse: the base of a
// protocol's transaction response, tied to its transaction by the communication reference.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class TransactionResponse : CommunicationMessage
    {
        /// <summary>Pairs a response with its request.</summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Null when the transaction succeeded.
        /// </summary>
        [DataMember]
        public CommunicationError ErrorInformation { get; set; }

        /// <summary>
        /// A response that names no transaction fails verification.
        /// </summary>
        public virtual void Verify()
        {
            if (CommunicationReference == Guid.Empty)
            {
                throw new VerifyException(GetType().Name + ": the communication reference is not set.");
            }
        }
        /// <summary>The communication (connection) this message belongs to.</summary>
        [DataMember]
        public Guid CommunicationReference { get; set; }
    }
}
