using System;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// Service to handle basic communication with a device without locking and without initial reading of product identification.
    /// </summary>
    /// <typeparam name="TRequest">The type of the request.</typeparam>
    /// <typeparam name="TResponse">The type of the response.</typeparam>
    public interface ISimpleCommunicationAsync<in TRequest, TResponse> : IDeviceConnection<TRequest, TResponse>
        where TRequest : TransactionRequest
        where TResponse : TransactionResponse
    {
        /// <summary>
        /// The communication connect.
        /// </summary>
        /// <param name="abortCallback">
        /// Diagnosis Callback
        /// </param>
        /// <param name="cancellationToken">Token containing the cancellation state.</param>
        /// <returns>Unique identification of the connection.</returns>
        Task<Guid> ConnectAsync(
            AbortCallback abortCallback,
            CancellationToken cancellationToken);

        /// <summary>
        /// Disconnect from device.
        /// </summary>
        /// <param name="communicationReference">
        /// Communication reference to be released.
        /// </param>
        /// <returns>The response of the disconnect response</returns>
        Task DisconnectAsync(Guid communicationReference);
    }
}
