/*
 * Opens a device connection through ConnectAsync and wraps the returned reference in a
 * ConnectionHandle whose disposal sets an AsyncManualResetEvent. The stop callback given to
 * ConnectAsync awaits that event, so a stop only completes after the handle has been disposed.
 * OpenConnectionAsync first runs the caller's stop callback and forwards state changes.
 * OpenShortTimeConnectionAsync passes no state handler and only waits for disposal.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;
using Nito.AsyncEx;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public static class CommunicationExtensions
    {
        public static async Task<IConnectionHandle<TRequest, TResponse>>
            OpenConnectionAsync<TRequest, TResponse>(
                this ISimpleInternalCommunicationAsync<TRequest, TResponse> communication,
                Func<Task> stopCommunicationCallback,
                Action<CommunicationState> communicationStateChanged,
                CancellationToken cancellationToken, string connectionName)
            where TRequest : TransactionRequest where TResponse : TransactionResponse
        {
            // The event starts unset, and the handle's disposed callback is this event's Set
            // method, which releases any pending WaitAsync.
            var manualResetEvent = new AsyncManualResetEvent();
            var communicationReference = await communication
                .ConnectAsync(async () =>
                {
                    // The caller's callback runs before the wait, and if the handle is never
                    // disposed the stop task never completes.
                    await stopCommunicationCallback().ConfigureAwait(false);
                    await manualResetEvent.WaitAsync().ConfigureAwait(false);
                }, communicationStateChanged, cancellationToken).ConfigureAwait(false);

            return new ConnectionHandle<TRequest, TResponse>(communicationReference, communication, manualResetEvent.Set, connectionName);
        }

        public static async Task<IConnectionHandle<TRequest, TResponse>>
            OpenShortTimeConnectionAsync<TRequest, TResponse>(
                this ISimpleInternalCommunicationAsync<TRequest, TResponse> communication,
                CancellationToken cancellationToken, string connectionName)
            where TRequest : TransactionRequest where TResponse : TransactionResponse
        {
            var manualResetEvent = new AsyncManualResetEvent();
            var communicationReference = await communication
                .ConnectAsync(() => manualResetEvent.WaitAsync(), null, cancellationToken).ConfigureAwait(false);

            return new ConnectionHandle<TRequest, TResponse>(communicationReference, communication, manualResetEvent.Set, connectionName);
        }
    }
}
