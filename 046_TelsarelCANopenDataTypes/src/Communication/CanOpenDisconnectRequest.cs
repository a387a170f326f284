using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="DisconnectRequest"/> for the ProtocolId "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    public class CanOpenDisconnectRequest : DisconnectRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenDisconnectRequest"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between DTM and FDT Frame).
        ///   To get more Details refer <see cref="ISerializable"/>
        /// </summary>
        public CanOpenDisconnectRequest()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CanOpenDisconnectRequest class
        /// </summary>
        /// <param name="communicationReference">The communication reference created by the DTM</param>
        /// <param name="abortPendingTransactions">Has to be set to true to abort pending transactions</param>
        public CanOpenDisconnectRequest(Guid communicationReference, bool abortPendingTransactions)
        {
            // The reference must be the one returned in CanOpenConnectResponse, or the disconnect
            // cannot be matched to its connection.
            CommunicationReference = communicationReference;
            // True also aborts any transactions still pending, and false leaves them to finish.
            AbortPendingTransactions = abortPendingTransactions;
        }
    }
}
