/*
 * Shares one parent connection to a CANopen device among any number of internal connections.
 * ConnectAsync registers each internal connection under its own Guid, and DisconnectAsync removes
 * it. The first registration opens the parent connection and runs a device type check through it;
 * the last removal closes it again. ConnectAsync, CommunicationRequestAsync, DisconnectAsync and
 * the retries queue on an outer semaphore and reach the shared state only when the stop and abort
 * barriers are open and the inner semaphore is free. StopCommunicationAsync and the abort handler
 * take the inner semaphore directly, so they get in ahead of callers still waiting at the
 * barriers.
 */
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Nito.AsyncEx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.CANopen.DataTypes.Dtm.Network;
using Telsarel.Dtm.Act20cCM.BusinessLogic.Communication;
using Telsarel.Dtm.Common.TapApm;
using Telsarel.Dtm.Common;
using Fdt.Exceptions;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Cynorix.Dtm.CommonComponent.Contract;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    internal class CmCommunicationControllerAsync : ICommunicationControllerAsync,
        IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse>,
        ISimpleInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse>,
        IDeviceConnection<CanOpenTransactionRequest, CanOpenTransactionResponse>,
        IDeviceConnection
    {
        private readonly IDtmComponentAsync _dtmComponent;
        private readonly DeviceTypeTester _deviceTypeTester;
        private readonly Func<CanOpenDeviceAddress> _addressGetter;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Outer queue, held for a whole operation, so at most one queued operation is inside at a
        /// time.
        /// </summary>
        private readonly SemaphoreSlim _externalSemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Guards the connection table, the parent reference and the state; StopCommunicationAsync
        /// and AbortCallback take it without the outer queue.
        /// </summary>
        private readonly SemaphoreSlim _internalSemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Closed only while StopCommunicationAsync waits to enter; queued operations pass it
        /// before the inner semaphore, so they can't line up ahead of the stop.
        /// </summary>
        private readonly AsyncManualResetEvent _stopBarrier = new AsyncManualResetEvent(true);
        /// <summary>
        /// Closed from an abort report until its handler has run; queued operations and a stop both
        /// wait here first.
        /// </summary>
        private readonly AsyncManualResetEvent _abortBarrier = new AsyncManualResetEvent(true);
        private readonly AsyncManualResetEvent _internalSemaphoreExtension = new AsyncManualResetEvent(true);
        /// <summary>
        /// The number of entries decides when the parent connection is opened and closed.
        /// </summary>
        private readonly IDictionary<Guid, InternalConnection> _internalConnections = new Dictionary<Guid, InternalConnection>();
        
        /// <summary>
        /// Null while no parent connection is open, which CommunicationRequestAsyncLocked reports
        /// as a disturbed connection.
        /// </summary>
        private Guid? _communicationReference;
        private CommunicationState _communicationState = CommunicationState.Uninitialized;
        /// <summary>
        /// True while a delayed retry is pending, so a new first registration doesn't start a
        /// second attempt beside it.
        /// </summary>
        private bool _reconnectionIsScheduled;

        public CmCommunicationControllerAsync(IDtmComponentAsync dtmComponent, DeviceTypeTester deviceTypeTester, Func<CanOpenDeviceAddress> addressGetter, IEventAggregator eventAggregator)
        {
            _dtmComponent = dtmComponent;
            _deviceTypeTester = deviceTypeTester;
            _addressGetter = addressGetter;
            _eventAggregator = eventAggregator;
        }

        public CommunicationState CommunicationState
        {
            get
            {
                return _communicationState;
            }

            private set
            {
                if (_communicationState != value)
                {
                    _communicationState = value;
                    _eventAggregator.OnConnectionStateChanged();
                    // The snapshot lets a callback add or remove connections without changing the
                    // dictionary while it is being enumerated.
                    foreach (InternalConnection connection in _internalConnections.Values.ToList())
                    {
                        connection.CommunicationStateChanged?.Invoke(_communicationState);
                    }
                }
            }
        }

        /// <summary>
        /// The connection maps no bus data itself; the bus mappings go to their users directly.
        /// </summary>
        public IBusMappings BusMappings => null;

        public bool NullCommunicationLogging { get; set; }

        private IParentCommunicationAsync ParentCommunication
        {
            get
            {
                return _dtmComponent.ParentCommunicationChannel.Communication;
            }
        }

        public void StartCommunication(Cynorix.Dtm.ConnectMode onlineConnectMode)
        {
            CommunicationState = CommunicationState.Running;
            // The first connect opens the parent connection and checks the device type; the
            // disconnect closes it again unless another registration arrived. Errors are
            // swallowed. After a non-cancel failure, the pending retry finds no connection and
            // does nothing.
            _ = Task.Run(async () =>
            {
                try
                {
                    Guid connectionId = await ConnectAsync(() => { return Task.CompletedTask; }, commState => { }, CancellationToken.None).ConfigureAwait(false);
                    await DisconnectAsync(connectionId).ConfigureAwait(false);
                }
                catch
                {
                }
            });
        }
        
        public async Task StopCommunicationAsync(IProgress<ProgressInfo> action)
        {
            // Closed before anything is awaited, so operations that haven't reached the barrier
            // can't queue on the inner semaphore ahead of the stop.
            _stopBarrier.Reset();

            // A pending abort handler finishes first, so it can't act on the state after the stop.
            await _abortBarrier.WaitAsync().ConfigureAwait(false);

            IEnumerable<Task> callbackTasks = null;

            await _internalSemaphore.ExecuteWithSemaphoreAsync(() =>
            {
                // Reopened inside the lock; waiting operations get the inner semaphore only after
                // this block, see Stopped, and a connect is refused.
                _stopBarrier.Set();
                CommunicationState = CommunicationState.Stopped;
                // ToList starts every callback now, under the lock, while they are awaited outside
                // it; one failing callback is written to the console and doesn't affect the
                // others.
                callbackTasks = _internalConnections.Values.Select(async connection =>
                {
                    try
                    {
                        await connection.StopCommunicationCallback.Invoke().ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }).ToList();
            }).ConfigureAwait(false);

            Task stopTasksTask = Task.WhenAll(callbackTasks);
            Task delayTask = Task.Delay(300_000);
            // Waits for the callbacks for at most 300,000 ms (five minutes); a callback still
            // running then is no longer awaited.
            await Task.WhenAny(stopTasksTask, delayTask).ConfigureAwait(false);
            CommunicationState = CommunicationState.Uninitialized;
        }

        public Task<Guid> ConnectAsync(Func<Task> stopCommunicationCallback, Action<CommunicationState> communicationStateChanged, CancellationToken cancellationToken)
        {
            return ExecuteLowPrioOperation(() => { return ConnectAsyncLocked(stopCommunicationCallback, communicationStateChanged, cancellationToken); }, cancellationToken);
        }

        public Task<IEnumerable<CanOpenTransactionResponse>> CommunicationRequestAsync(IEnumerable<CanOpenTransactionRequest> request, CancellationToken cancellationToken)
        {
            return ExecuteLowPrioOperation(() => { return CommunicationRequestAsyncLocked(request, cancellationToken); }, cancellationToken);
        }

        public Task DisconnectAsync(Guid communicationReference)
        {
            return ExecuteLowPrioOperation(() => { return DisconnectAsyncLocked(communicationReference); });
        }

        private async Task<Guid> ConnectAsyncLocked(Func<Task> stopCommunicationCallback, Action<CommunicationState> communicationStateChanged, CancellationToken cancellationToken)
        {
            // Once Stopped or Uninitialized, every connect fails until StartCommunication sets
            // Running again.
            if (_communicationState == CommunicationState.Uninitialized || _communicationState == CommunicationState.Stopped)
            {
                throw new FdtInvalidStateException("Connect not allowed if communication is stopped or has not been started.");
            }

            var newConnection = new InternalConnection(stopCommunicationCallback, communicationStateChanged, Guid.NewGuid());
            _internalConnections.Add(newConnection.CommunicationReference, newConnection);

            // Later registrations share the existing parent connection, even while it is down and
            // a retry is pending.
            if (_internalConnections.Count == 1 && !_reconnectionIsScheduled)
            {
                try
                {
                    await EstablishConnectionAsync(cancellationToken).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    // A cancelled connect leaves no registration behind. Any other failure still
                    // returns a reference, with the state Disturbed and a retry in 5 s.
                    if (ex is OperationCanceledException)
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
        
        private async Task EstablishConnectionAsync(CancellationToken cancellationToken)
        {
            // Read at every attempt, so a retry uses the current address.
            CanOpenDeviceAddress address = _addressGetter.Invoke();
            var request = new CanOpenConnectRequest(_dtmComponent.RuntimeInformation.DtmSystemTag, address);
            ConnectResponse response = await ParentCommunication.ConnectAsync(request, AbortCallback, null, cancellationToken).ConfigureAwait(false);
            // Stored before the check, because CommunicationRequestAsyncLocked sends only while a
            // reference is set.
            _communicationReference = response.CommunicationReference;

            DeviceTypeCheckResult deviceTypeCheckResult;
            try
            {
                // Calls the locked method directly. The caller already holds both semaphores, and
                // SemaphoreSlim isn't reentrant, so going through CommunicationRequestAsync would
                // wait on itself forever.
                deviceTypeCheckResult = await _deviceTypeTester.CheckDeviceTypeAsync(new DeviceConnection<CanOpenTransactionRequest, CanOpenTransactionResponse>(CommunicationRequestAsyncLocked)).ConfigureAwait(false);
                ParentCommunication.SetDeviceTypeCheckResult(deviceTypeCheckResult);
            }
            catch
            {
                await DisconnectAfterDeviceTypeCheckAsync("Exception during disconnect after device type check error.").ConfigureAwait(false);
                throw;
            }
            
            // Any result other than Supported closes the parent connection again and refuses the
            // connect.
            if (deviceTypeCheckResult != DeviceTypeCheckResult.Supported)
            {
                await DisconnectAfterDeviceTypeCheckAsync("Exception during disconnect after failed device type check.").ConfigureAwait(false);
                throw new FdtConnectRefusedException("Device Type Check failed.");
            }

            // Reached only with a supported device; this also moves a Disturbed state back to
            // Running.
            CommunicationState = CommunicationState.Running;
        }

        /// <summary>
        /// A device whose check fails or throws is disconnected again; errors there are only
        /// logged so the refusal or the check's error still reaches the caller.
        /// </summary>
        private async Task DisconnectAfterDeviceTypeCheckAsync(string errorMessage)
        {
            try
            {
                await ParentCommunication.DisconnectAsync(new CanOpenDisconnectRequest(_communicationReference.Value, true), null).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _dtmComponent.Logger.LogError(this, ex, errorMessage);
            }
            finally
            {
                // Cleared even when the disconnect fails, so no later request uses the dropped
                // reference.
                _communicationReference = null;
            }
        }

        private void ScheduleConnectionAttempt(TimeSpan delay)
        {
            // Ends the retry loop once communication is stopped or not yet started.
            if (CommunicationState == CommunicationState.Stopped || CommunicationState == CommunicationState.Uninitialized)
            {
                return;
            }

            _reconnectionIsScheduled = true;
            // Not awaited: the caller returns at once, and the attempt queues later like any other
            // operation.
            FutureConnectionAttemptAsync(delay).FireAndForget(null);
        }

        private async Task FutureConnectionAttemptAsync(TimeSpan delay)
        {
            // The delay runs before the queue is entered, so waiting blocks no other operation.
            await Task.Delay(delay).ConfigureAwait(false);
            await ExecuteLowPrioOperation(async () =>
            {
                _reconnectionIsScheduled = false;
                // Skips if the connection is already back, the last registration has left, or
                // communication stopped; nothing is rescheduled then.
                if (!_communicationReference.HasValue && _internalConnections.Count > 0 && CommunicationState != CommunicationState.Stopped && CommunicationState != CommunicationState.Uninitialized)
                {
                    // Each retry gives up after 2 s; any failure, the timeout included, schedules
                    // the next one in 5 s.
                    using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(2)))
                    {
                        try
                        {
                            await EstablishConnectionAsync(cts.Token);
                        }
                        catch
                        {
                            ScheduleConnectionAttempt(TimeSpan.FromSeconds(5));
                        }
                    }
                }
            }).ConfigureAwait(false);
        }

        private async Task<IEnumerable<CanOpenTransactionResponse>> CommunicationRequestAsyncLocked(IEnumerable<CanOpenTransactionRequest> request, CancellationToken cancellationToken)
        {
            // Without a parent reference the request fails at once; callers see this while the
            // connection is disturbed.
            Guid communicationReference = _communicationReference ?? Guid.Empty;
            if (communicationReference == Guid.Empty)
            {
                throw new FdtCommunicationErrorException("Connection is currently disturbed.");
            }
            
            var fdtRequest = new FdtList<TransactionRequest>();
            fdtRequest.AddRange(request);
            FdtList<TransactionResponse> response = await ParentCommunication.CommunicationRequestAsync(fdtRequest, communicationReference, null, cancellationToken).ConfigureAwait(false);

            // Cast is lazy: a response of another type throws InvalidCastException only when the
            // caller enumerates the result.
            return response.Cast<CanOpenTransactionResponse>();
        }

        private async Task DisconnectAsyncLocked(Guid communicationReference)
        {
            // Removing an unknown reference does nothing; the parent connection closes only when
            // the table is then empty.
            _internalConnections.Remove(communicationReference);

            if (_internalConnections.Count == 0 && _communicationReference.HasValue)
            {
                try
                {
                    await ParentCommunication.DisconnectAsync(new CanOpenDisconnectRequest(_communicationReference.Value, true), null).ConfigureAwait(false);
                }
                finally
                {
                    // Cleared even if the parent disconnect throws; the exception still reaches
                    // the caller.
                    _communicationReference = null;
                }
            }
        }

        private void AbortCallback(AbortMessage abortmessage)
        {
            // Closed synchronously, before the handler waits for the inner semaphore, so
            // operations not yet past the barrier stay out until the handler has run.
            _abortBarrier.Reset();

            // Not awaited: the handler runs after whichever operation holds the inner semaphore
            // now.
            _internalSemaphore.ExecuteWithSemaphoreAsync(() =>
            {
                try
                {
                    _communicationReference = null;

                    // The reference is dropped in any state; only a Running connection turns
                    // Disturbed and retries after 100 ms.
                    if (CommunicationState == CommunicationState.Running)
                    {
                        CommunicationState = CommunicationState.Disturbed;
                        ScheduleConnectionAttempt(TimeSpan.FromMilliseconds(100));
                    }
                }
                catch
                {
                }
                finally
                {
                    // Reopened even if the handler throws; otherwise every later operation and
                    // stop would wait forever.
                    _abortBarrier.Set();
                }
            }).FireAndForget(null);
        }

        private async Task<TResult> ExecuteLowPrioOperation<TResult>(Func<Task<TResult>> operation, CancellationToken cancellationToken)
        {
            // Cancellation applies only to the two semaphore waits; the barrier waits take no
            // token.
            await _externalSemaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                await _stopBarrier.WaitAsync().ConfigureAwait(false);
                await _abortBarrier.WaitAsync().ConfigureAwait(false);
                await _internalSemaphore.WaitAsync(cancellationToken).ConfigureAwait(false);

                await _internalSemaphoreExtension.WaitAsync().ConfigureAwait(false);
                try
                {
                    return await operation.Invoke().ConfigureAwait(false);
                }
                finally
                {
                    // The outer semaphore stays held until the enclosing finally, so the next
                    // queued operation enters only when this one has fully ended.
                    _internalSemaphore.Release();
                }
            }
            finally
            {
                _externalSemaphore.Release();
            }
        }

        private async Task ExecuteLowPrioOperation(Func<Task> operation)
        {
            // Same sequence without cancellation, used by DisconnectAsync and the retries.
            await _externalSemaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                await _stopBarrier.WaitAsync().ConfigureAwait(false);
                await _abortBarrier.WaitAsync().ConfigureAwait(false);
                await _internalSemaphore.WaitAsync().ConfigureAwait(false);

                await _internalSemaphoreExtension.WaitAsync().ConfigureAwait(false);
                try
                {
                    await operation.Invoke().ConfigureAwait(false);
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
        /// Holds the callbacks passed to ConnectAsync and the Guid returned to that caller.
        /// </summary>
        private class InternalConnection
        {
            public InternalConnection(Func<Task> stopCommunicationCallback, Action<CommunicationState> communicationStateChanged, Guid communicationReference)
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
