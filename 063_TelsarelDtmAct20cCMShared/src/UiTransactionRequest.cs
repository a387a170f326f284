/*
 * Serializable request message wrapping a TransactionRequest; the constructor passes the invoke id
 * to RequestBase.
 */
using Cynorix.Communication;
using SydaRio.DtmManager.DtmUiMessages;
using System;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Act20cCM.Shared {
    [DataContract]
    public class UiTransactionRequest : RequestBase {
        public UiTransactionRequest ( Guid invokeId ) : base ( invokeId ) {
        }

        /// <summary>
        /// Without DataMember, this property would be skipped when the message is serialized.
        /// </summary>
        [DataMember]
        public TransactionRequest TransactionRequest { get; set; }
    }
}
