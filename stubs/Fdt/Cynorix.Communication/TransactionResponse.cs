// Stand-in for Cynorix.Communication.TransactionResponse, an FDT 2 communication message (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public class TransactionResponse : FdtDatatype<TransactionResponse>
    {
        [DataMember]
        public Guid CommunicationReference { get; set; }

        /// <summary>Gets or sets the transaction id that pairs a response with its request.</summary>
        [DataMember]
        public string Id { get; set; }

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
    }
}
