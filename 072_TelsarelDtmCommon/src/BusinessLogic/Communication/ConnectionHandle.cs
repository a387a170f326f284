/*
 * Wraps a communication reference together with its communication object, forwards batch requests
 * directly to that object, and disconnects on Dispose. Dispose starts DisconnectAsync without
 * waiting for it. The disposed callback runs in finally whether disconnection succeeds or throws,
 * and disconnection errors are swallowed. BusMappings always returns null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;
using Telsarel.Dtm.Common.TapApm;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{

    /// <summary>
    /// Handle to the connection to the device. This object should be disposed if the connection should be closed.
    /// </summary>
    public sealed class ConnectionHandle<TRequest, TResponse> : IConnectionHandle<TRequest, TResponse>
        where TRequest : TransactionRequest where TResponse : TransactionResponse
    {
        private readonly Guid _communicationReference;
        private readonly ISimpleInternalCommunicationAsync<TRequest, TResponse> _communication;
        /// <summary>
        /// In CommunicationExtensions this is the Set method of the event that lets the
        /// connection's stop callback complete.
        /// </summary>
        private readonly Action _disposedCallback;
        private readonly string _connectionName;


        public ConnectionHandle(Guid communicationReference,
            ISimpleInternalCommunicationAsync<TRequest, TResponse> communication, Action disposedCallback, string connectionName)
        {
            _communicationReference = communicationReference;
            _communication = communication;
            _disposedCallback = disposedCallback;
            _connectionName = connectionName;
        }

        /// <inheritdoc />
        /// <inheritdoc />
        public IBusMappings BusMappings => null;

        /// <inheritdoc />
        public bool NullCommunicationLogging { get; set; }

        public Task<IEnumerable<TResponse>> CommunicationRequestAsync(IEnumerable<TRequest> request,
            CancellationToken cancellationToken)
        {
            return _communication.CommunicationRequestAsync(request, cancellationToken);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // The disconnect task is not awaited, so Dispose may return before disconnection has
            // finished.
            DisposeAsync().FireAndForget();
        }

        private async Task DisposeAsync()
        {
            try
            {
                await _communication.DisconnectAsync(_communicationReference).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // Leaving through this return still runs the finally block, so a failed disconnect
                // still invokes the callback.
                return;
            }
            finally
            {
                // Runs in every outcome, so a waiting stop callback is released even when
                // DisconnectAsync throws.
                _disposedCallback();
            }
        }
    }
}
