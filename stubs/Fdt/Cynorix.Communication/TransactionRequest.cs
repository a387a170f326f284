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
    }
}
