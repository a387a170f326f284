using Cynorix.Communication;
using System;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus
{
    /// <summary>
    /// DisconnectRequest class for the Bridge.
    /// </summary>
    [DataContract]
    public class SystemBusDisconnectRequest : DisconnectRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusDisconnectRequest"/> class.
        /// This is required for serialization.
        /// </summary>
        //// Parameterless constructor required, when the class is to be de-/serialized.
        public SystemBusDisconnectRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusDisconnectRequest"/> class.
        /// </summary>
        /// <param name="communicationReference">The current communication reference.</param>
        /// <param name="abortPendingTransactions">A value indicating whether to abort or wait for pending transactions.</param>
        public SystemBusDisconnectRequest(Guid communicationReference, bool abortPendingTransactions)
        {
            // Must be the reference returned by the connect response, or the disconnect addresses
            // no open connection.
            CommunicationReference = communicationReference;
            // True aborts pending transactions; false lets them finish before the connection
            // closes.
            AbortPendingTransactions = abortPendingTransactions;
        }
    }
}
