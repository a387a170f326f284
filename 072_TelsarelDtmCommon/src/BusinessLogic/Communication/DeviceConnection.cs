/*
 * Adapts a CommunicationFunction delegate to IDeviceConnection, so any function that takes
 * requests and a cancellation token can serve as a connection. Requests go to the delegate
 * unchanged. BusMappings always returns null, and NullCommunicationLogging is a plain stored flag
 * that this class never reads.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// Represents a device connection to e.g. communicate with the device.
    /// </summary>
    public class DeviceConnection<TRequest, TResponse> : IDeviceConnection<TRequest, TResponse>
        where TRequest : TransactionRequest where TResponse : TransactionResponse
    {
        private readonly CommunicationFunction<TRequest, TResponse> _communicationFunction;

        public DeviceConnection(CommunicationFunction<TRequest, TResponse> communicationFunction)
        {
            _communicationFunction = communicationFunction;
        }

        /// <inheritdoc />
        /// <inheritdoc />
        public IBusMappings BusMappings => null;

        /// <inheritdoc />
        public bool NullCommunicationLogging { get; set; }

        public Task<IEnumerable<TResponse>> CommunicationRequestAsync(IEnumerable<TRequest> request,
            CancellationToken cancellationToken)
        {
            // The delegate is not null-checked, so a null function passed to the constructor fails
            // here with a NullReferenceException.
            return _communicationFunction(request, cancellationToken);
        }
    }
}
