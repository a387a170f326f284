/*
 * Lets several internal clients share one parent Modbus connection. Each ConnectAsync registers an
 * InternalConnection under a new Guid; the first registered client triggers the parent connect,
 * and removing the last client disconnects it. Public calls go through ExecuteLowPrioOperation,
 * which queues them behind an outer semaphore and the stop and abort barriers, while stop and
 * abort handling take the inner semaphore directly. After an abort or a failed connect the state
 * becomes Disturbed and a delayed attempt is scheduled, repeating on failure while clients remain
 * and communication is not stopping or stopped. StartCommunication must run first, because
 * connects are refused while Stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Network;
using Nito.AsyncEx;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Common.TapApm;
using CommunicationState = Telsarel.Dtm.Common.BusinessLogic.Communication.CommunicationState;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    internal partial class GwtInternalCommunication2 : IInternalModbusCommunication
    {
        /// <summary>
        /// Told about every state change through OnConnectionStateChanged.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Outer lock: only one public operation at a time gets to wait for the inner semaphore, so
        /// stop and abort handling compete with at most one queued call.
        /// </summary>
        private readonly SemaphoreSlim _externalSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Inner lock around client registrations, the parent reference and state transitions;
        /// StopCommunicationAsync and AbortCallback take it without the outer lock.
        /// </summary>
        private readonly SemaphoreSlim _internalSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Keyed by the Guid that ConnectAsync returns and DisconnectAsync removes.
        /// </summary>
        private readonly IDictionary<Guid, InternalConnection> _internalConnections =
            new Dictionary<Guid, InternalConnection>();

        /// <summary>
        /// Both barriers start signaled; Reset makes new operations wait until Set is called again.
        /// </summary>
        private readonly AsyncManualResetEvent _stopBarrier = new AsyncManualResetEvent(true);
        private readonly AsyncManualResetEvent _abortBarrier = new AsyncManualResetEvent(true);

        private readonly AsyncManualResetEvent _internalSemaphoreExtension = new AsyncManualResetEvent(true);

        /// <summary>
        /// Reference from the parent ConnectAsync; null means no parent connection, which fails
        /// requests and allows reconnection attempts.
        /// </summary>
        private Guid? _communicationReference;

        /// <summary>
        /// Used without a null check, so SetParentCommunication must be called before any connect
        /// or request.
        /// </summary>
        private IModbusCommunication _communication;

        /// <summary>
        /// Starts Stopped, so ConnectAsync throws until StartCommunication sets Running.
        /// </summary>
        private CommunicationState _communicationState = CommunicationState.Stopped;

        public GwtInternalCommunication2(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public CommunicationState CommunicationState
        {
            get { return _communicationState; }
            // Notifies only on a real change, and iterates a copy of the clients so the dictionary
            // may change while callbacks run.
            private set
            {
                if (_communicationState != value)
                {
                    _communicationState = value;
                    _eventAggregator.OnConnectionStateChanged();
                    foreach (InternalConnection internalConnection in _internalConnections.Values.ToList())
                    {
                        internalConnection.CommunicationStateChanged?.Invoke(_communicationState);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the client's reference even if the parent connect failed; the client then sees
        /// Disturbed and reconnection runs in the background.
        /// </summary>
        public Task<Guid> ConnectAsync(Func<Task> stopCommunicationCallback,
            Action<CommunicationState> communicationStateChanged, CancellationToken cancellationToken)
        {
            return ExecuteLowPrioOperation(() =>
                ConnectAsyncLocked(stopCommunicationCallback, communicationStateChanged, cancellationToken),
                cancellationToken);
        }

        public Task<IEnumerable<ModbusTransactionResponse>> CommunicationRequestAsync(
            IEnumerable<ModbusTransactionRequest> request, CancellationToken cancellationToken)
        {
            return ExecuteLowPrioOperation(() => CommunicationRequestAsyncLocked(request, cancellationToken),
                cancellationToken);
        }

        /// <summary>
        /// True while a delayed attempt is pending; keeps ConnectAsyncLocked from starting a
        /// parallel parent connect.
        /// </summary>
        private bool _reconnectionIsScheduled;

        public Task DisconnectAsync(Guid communicationReference)
        {
            return ExecuteLowPrioOperation(() => DisconnectAsyncLocked(communicationReference));
        }

        public Task ReconnectAsync()
        {
            throw new NotImplementedException();
        }

        public Task<IDisposable> GetExclusiveCommunicationLockAsync()
        {
            throw new NotImplementedException();
        }

        public void SetParentCommunication(IModbusCommunication parentCommunication)
        {
            _communication = parentCommunication;
        }

        public void StartCommunication(ConnectMode onlineConnectMode)
        {
            //Make connect possible.
            CommunicationState = CommunicationState.Running;
        }

        /// <summary>
        /// Order matters: new operations are held first, then any running abort handling is
        /// awaited, and only then is the state changed under the inner lock.
        /// </summary>
        public async Task StopCommunicationAsync(IProgress<ProgressInfo> action)
        {
            //Prohibit new transactions immediately, wait for ongoing transactions.
            _stopBarrier.Reset();
            await _abortBarrier.WaitAsync().ConfigureAwait(false);
            IEnumerable<Task> callbackTasks = null;
            await _internalSemaphore.ExecuteWithSemaphoreAsync(() =>
            {
                // Operations released here see Stopping, so queued connects throw and pending
                // reconnection attempts do nothing.
                _stopBarrier.Set();
                CommunicationState = CommunicationState.Stopping;

                // ToList starts every client's stop callback inside the lock; each exception is
                // written to the console and swallowed so it cannot fault the WhenAll below.
                callbackTasks = _internalConnections.Values.Select(async connection =>
                {
                    try
                    {
                        await connection.StopCommunicationCallback().ConfigureAwait(false);
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine(e);
                    }
                }).ToList();
            }).ConfigureAwait(false);

            Task allCallbackTasks = Task.WhenAll(callbackTasks);

            // Waits at most 60000 ms (60 s) for the callbacks; after that the state becomes
            // Stopped even if some are still running.
            Task timeoutTask = Task.Delay(60000);

            await Task.WhenAny(allCallbackTasks, timeoutTask).ConfigureAwait(false);

            CommunicationState = CommunicationState.Stopped;
        }

        private async Task<Guid> ConnectAsyncLocked(Func<Task> stopCommunicationCallback,
            Action<CommunicationState> communicationStateChanged, CancellationToken cancellationToken)
        {
            // Stopping or Stopped refuses new clients; StopCommunicationAsync sets Stopping before
            // calling the clients back.
            if (_communicationState == CommunicationState.Stopping || _communicationState == CommunicationState.Stopped)
            {
                throw new FdtInvalidStateException("Connect not allowed if communication is stopping or stopped.");
            }

            var newConnection = new InternalConnection(stopCommunicationCallback, communicationStateChanged,
                Guid.NewGuid());
            // Registered before connecting, so a count of 1 identifies the first client.
            _internalConnections.Add(newConnection.CommunicationReference, newConnection);

            // Later clients reuse the existing parent connection; if a delayed attempt is pending,
            // that attempt does the connecting.
            if (_internalConnections.Count == 1 && !_reconnectionIsScheduled)
            {
                try
                {
                    await EstablishConnectionAsync(cancellationToken).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    // Cancellation unregisters the client and rethrows; any other failure keeps it
                    // registered, marks Disturbed and retries after 5 s.
                    if (e is OperationCanceledException)
                    {
                        _internalConnections.Remove(newConnection.CommunicationReference);
                        throw;
                    }

                    CommunicationState = CommunicationState.Disturbed;
                    ScheduleConnectionAttempt(TimeSpan.FromSeconds(5));
                }
            }

            return newConnection.CommunicationReference;

        }

        /// <summary>
        /// Passes AbortCallback so the parent can report a lost connection; state becomes Running
        /// only after the connect succeeds.
        /// </summary>
        private async Task EstablishConnectionAsync(CancellationToken cancellationToken)
        {
            _communicationReference = await _communication.ConnectAsync(AbortCallback, cancellationToken)
                .ConfigureAwait(false);
            CommunicationState = CommunicationState.Running;
        }

        /// <summary>
        /// Schedules a connection attempt after a delay, unless communication is stopping or stopped.
        /// </summary>
        private void ScheduleConnectionAttempt(TimeSpan delay)
        {
            // Skipping here also ends the retry chain once stopping begins.
            if (this.CommunicationState == CommunicationState.Stopping ||
                this.CommunicationState == CommunicationState.Stopped)
            {
                return;
            }

            _reconnectionIsScheduled = true;
            FutureConnectionAttemptAsync(delay).FireAndForget(null);
        }

        /// <summary>
        /// This method waits for the specified timespan and then attempts to connect again if there are
        /// still internal connections and no connection is established.
        /// </summary>
        private async Task FutureConnectionAttemptAsync(TimeSpan delay)
        {
            // The delay runs outside any lock; the conditions are checked again after the locks
            // are taken, since the state may have changed meanwhile.
            await Task.Delay(delay).ConfigureAwait(false);
            await this.ExecuteLowPrioOperation(async () =>
            {
                this._reconnectionIsScheduled = false;
                if (!this._communicationReference.HasValue && this._internalConnections.Count > 0 &&
                    this.CommunicationState != CommunicationState.Stopping &&
                    this.CommunicationState != CommunicationState.Stopped)
                {
                    // Each attempt is cut off after 2 s; on failure the next one follows 5 s
                    // later, so a failing cycle lasts up to about 7 s.
                    using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(2)))
                    {
                        try
                        {
                            await EstablishConnectionAsync(cts.Token);
                            return;
                        }
                        catch
                        {
                            ScheduleConnectionAttempt(TimeSpan.FromSeconds(5));
                            return;
                        }
                    }
                }
            }).ConfigureAwait(false);
        }
        
        private async Task<IEnumerable<ModbusTransactionResponse>> CommunicationRequestAsyncLocked(
            IEnumerable<ModbusTransactionRequest> request, CancellationToken cancellationToken)
        {
            // Null while disturbed or before the first connect, so requests fail fast instead of
            // reaching the parent.
            if (!this._communicationReference.HasValue)
            {
                throw new FdtCommunicationErrorException("Connection is currently disturbed.");
            }


            var result = await this._communication.CommunicationRequestAsync(request, cancellationToken)
                .ConfigureAwait(false);
            return result;
        }

        /// <summary>
        /// An unknown Guid is ignored by Remove; the parent disconnect runs only when the last
        /// client leaves and a parent connection exists.
        /// </summary>
        private async Task DisconnectAsyncLocked(Guid communicationReference)
        {
            this._internalConnections.Remove(communicationReference);
            if (this._internalConnections.Count == 0 && this._communicationReference.HasValue)
            {
                await this._communication.DisconnectAsync(this._communicationReference.Value)
                    .ConfigureAwait(false);
                this._communicationReference = null;
            }
        }

        /// <summary>
        /// Called by the parent when its connection is lost. The abort barrier is reset
        /// synchronously so new operations wait, and the handling runs fire-and-forget under the
        /// inner lock.
        /// </summary>
        private void AbortCallback(AbortMessage abortmessage)
        {
            //Barrier for every transaction.
            this._abortBarrier.Reset();
            this._internalSemaphore.ExecuteWithSemaphoreAsync(() =>
                {
                    try
                    {
                        this._communicationReference = null;
                        // Only a Running connection becomes Disturbed and is retried after 100 ms;
                        // during Stopping or Stopped the reference is only cleared.
                        if (this.CommunicationState == CommunicationState.Running)
                        {
                            //Make TAP mode do its job if we are supposed to run.
                            CommunicationState = CommunicationState.Disturbed;
                            ScheduleConnectionAttempt(TimeSpan.FromMilliseconds(100));

                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Set in finally so operations and StopCommunicationAsync are never left
                        // waiting on the barrier, even after an exception.
                        this._abortBarrier.Set();
                    }
                }).FireAndForget(null);
        }

        public Task CancelConnectionsAsync(bool gracefulDisconnect)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Takes the outer semaphore, then the barriers, then the inner semaphore; the token
        /// cancels only the two semaphore waits, not the barrier waits.
        /// </summary>
        private async Task<TResult> ExecuteLowPrioOperation<TResult>(
            Func<Task<TResult>> operation, CancellationToken cancellationToken)
        {
            await _externalSemaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                await _stopBarrier.WaitAsync().ConfigureAwait(false);
                await _abortBarrier.WaitAsync().ConfigureAwait(false);
                await _internalSemaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
                await _internalSemaphoreExtension.WaitAsync().ConfigureAwait(false);
                try
                {
                    return await operation().ConfigureAwait(false);
                }
                finally
                {
                    _internalSemaphore.Release();
                }
            }
            finally
            {
                _externalSemaphore.Release();
            }
        }

        /// <summary>
        /// Same sequence as the generic overload, without a result or cancellation token;
        /// DisconnectAsync uses it.
        /// </summary>
        private async Task ExecuteLowPrioOperation(Func<Task> operation)
        {
            await _externalSemaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                await _stopBarrier.WaitAsync().ConfigureAwait(false);
                await _abortBarrier.WaitAsync().ConfigureAwait(false);
                await _internalSemaphore.WaitAsync().ConfigureAwait(false);
                await _internalSemaphoreExtension.WaitAsync().ConfigureAwait(false);
                try
                {
                    await operation().ConfigureAwait(false);
                }
                finally
                {
                    _internalSemaphore.Release();
                }
            }
            finally
            {
                _externalSemaphore.Release();
            }
        }

        /// <summary>
        /// Holds one client's callbacks and the reference that identifies it in
        /// _internalConnections.
        /// </summary>
        private class InternalConnection
        {
            public InternalConnection(Func<Task> stopCommunicationCallback,
                Action<CommunicationState> communicationStateChanged, Guid communicationReference)
            {
                StopCommunicationCallback = stopCommunicationCallback;
                CommunicationStateChanged = communicationStateChanged;
                CommunicationReference = communicationReference;
            }

            public Action<CommunicationState> CommunicationStateChanged { get; }

            public Func<Task> StopCommunicationCallback { get; }

            public Guid CommunicationReference { get; }
        }
    }
}
