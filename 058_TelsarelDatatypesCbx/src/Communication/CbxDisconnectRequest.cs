using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.Datatypes.Cbx.Communication
{
    /// <summary>
    /// Represents a CBX-specific disconnect request. This is used as the parameter 
    /// when calling the Disconnect method of IDisconnectionHost. It is up to the 
    /// protocol-specific communication module to determine how to disconnect.
    /// </summary>
    [DataContract]
    public class CbxDisconnectRequest : DisconnectRequest
    {
        /// <summary>
        /// This parameterless constructor leaves the reference empty and AbortPendingTransactions
        /// false, and it exists for serialization.
        /// </summary>
        public CbxDisconnectRequest()
        {
        }

        /// <summary>
        /// Creates a new CbxDisconnectRequest with the given communication channel as well as
        /// </summary>
        /// <param name="communicationReference">communication reference passed to the module in CbxModbusTransactionRequest. A transaction may or may not be pending.</param>
        /// <param name="abortPendingTransactions">True if any pending transactions should be aborted</param>
        public CbxDisconnectRequest(Guid communicationReference, bool abortPendingTransactions)
        {
            // When abortPendingTransactions is true, transactions still open on this reference are
            // to be cancelled along with the disconnect.
            CommunicationReference = communicationReference;
            AbortPendingTransactions = abortPendingTransactions;
        }
    }
}
