/*
 * Serializable response message carrying a TransactionResponse alongside an InternalException
 * property.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Communication;
using Cynorix.Dtm;

namespace Telsarel.Dtm.Act20cCM.Shared {
    [DataContract]
    public class UiTransactionResponse : DtmResponseMessage {
        /// <summary>
        /// Marked DataMember, so the exception is serialized and sent with the message along with
        /// the response.
        /// </summary>
        [DataMember]
        public Exception InternalException { get; set; }

        [DataMember]
        public TransactionResponse TransactionResponse { get; set; }
    }
}
