namespace Telsarel.CBX200.Dtm.Communication
{
    using System;
    using Fdt;
    using Cynorix.Communication;

    /// <summary>
    /// The ProtocolSpecificCommunication Interface. This interface definition is passed when the dtm sends a request to the child dtm for communication.
    /// </summary>
    internal interface IProtocolSpecificChildCommunication
    {
        #region Public Methods

        /// <summary>
        /// The connect.
        /// </summary>
        /// <param name="request">
        /// The request containing the instruction on establishing the connection to the child device
        /// </param>
        /// <param name="progress">
        /// The progress.
        /// </param>
        /// <param name="abortCallback">
        /// The abort callback.
        /// </param>
        /// <returns>
        /// The <see cref="ConnectResponse"/>.
        /// </returns>
        ConnectResponse Connect(ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback);

        /// <summary>
        /// The disconnect.
        /// </summary>
        /// <param name="request">
        /// The disconnect request.
        /// </param>
        /// <param name="progress">
        /// The progress.
        /// </param>
        /// <returns>
        /// The <see cref="DisconnectResponse"/>.
        /// </returns>
        DisconnectResponse Disconnect(DisconnectRequest request, ProgressCallback progress);

        /// <summary>
        /// The transaction.
        /// </summary>
        /// <param name="requests">The transaction requests.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <param name="progress">The transaction progress.</param>
        /// <returns>An <see cref="FdtList{T}"/> containing the transaction responses.</returns>
        FdtList<TransactionResponse> Transaction(
            FdtList<TransactionRequest> requests,
            Guid communicationReference,
            ProgressCallback<FdtList<TransactionResponse>> progress);
        #endregion
    }
}
