using System;
using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3DisconnectRequest message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3DisconnectRequest.
    /// </remarks>
    [DataContract]
    public class Dnp3DisconnectRequest : DisconnectRequest
    {
        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid represeting a connected device.</param>
        /// <param name="abortPendingTransactions">Indicates whether all pending transactions should be aborted or not. True means that pending transactions should be aborted.</param>
        public Dnp3DisconnectRequest(Guid communicationReference, Boolean abortPendingTransactions)
        {
            // Identifies the connected device whose connection is being closed.
            this.CommunicationReference = communicationReference;
            // True asks that pending transactions be aborted, and false leaves them as they are.
            this.AbortPendingTransactions = abortPendingTransactions;
        }

        public override void Verify()
        {
            base.Verify();
        }
        #endregion Constructors
    }
}
