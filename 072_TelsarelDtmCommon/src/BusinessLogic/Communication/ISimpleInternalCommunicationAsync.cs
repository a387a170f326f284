using System;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// Interface for external communication services which provide functionality of connecting and disconnecting.
    /// For example: Modbus-TCP and CANopen provide these services and should be connected after or disconnected before reading the devices product identification.
    /// </summary>
    /// <typeparam name="TRequest">The type of the request.</typeparam>
    /// <typeparam name="TResponse">The type of the response.</typeparam>
    public interface ISimpleInternalCommunicationAsync<in TRequest, TResponse> : IDeviceConnection<TRequest, TResponse>
        where TRequest : TransactionRequest
        where TResponse : TransactionResponse
    {
        /// <summary>
        /// Connects to the device using the <paramref name="stopCommunicationCallback"/>
        /// if the connection cannot be kept.
        /// </summary>
        /// <param name="cancellationToken">Token containing the cancellation state.</param>
        /// <returns>
        /// Unique identification of the connection.
        /// </returns>
        Task<Guid> ConnectAsync(
            Func<Task> stopCommunicationCallback,
            Action<CommunicationState> communicationStateChanged,
            CancellationToken cancellationToken);

        /// <summary>
        /// Disconnects from the device.
        /// </summary>
        /// <param name="communicationReference">Communication reference to be released.</param>
        Task DisconnectAsync(Guid communicationReference);
    }
}
