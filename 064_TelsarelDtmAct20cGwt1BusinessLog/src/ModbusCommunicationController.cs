/*
 * Shares one Modbus TCP connection to the parent channel among many sub-connections opened by
 * child controllers. The first connect opens the parent connection and runs a device type check,
 * later connects only register a new sub-connection id with its abort callback, and the parent is
 * closed when the last sub-connection disconnects. Connect, request and disconnect pass through
 * ExecuteLowPrioOperation, which serialises them with two semaphores and holds them back while
 * abort cleanup or a background parent disconnect is pending. A parent abort is passed to every
 * sub-connection's callback, and the shared state is then cleared under the internal semaphore.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Fdt;
using Fdt.Exceptions;
using Telsarel.Dtm.Common;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Network.Modbus;
using Nito.AsyncEx;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.TapApm;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    internal class ModbusCommunicationController : IModbusCommunication, ISubCommunicationController<IParentCommunicationAsync>
    {
        private readonly Func<ModbusDeviceTcpAddress> _addressGetter;
        private readonly Guid _dtmSystemTag;
        private readonly IDtmComponentAsync _dtmComponent;
        private readonly IEnumerable<ISubCommunicationController<IModbusCommunication>> _subControllers;
        private readonly IDeviceTypeTesterAsync _deviceTypeTester;

        /// <summary>
        /// Passed to parent calls whose progress is not needed.
        /// </summary>
        private readonly IProgress<ProgressInfo> _emptyProgress = new Progress<ProgressInfo>();
        private readonly IProgress<ProgressInfo<FdtList<TransactionResponse>>> _emptyCommunicationProgress = new Progress<ProgressInfo<FdtList<TransactionResponse>>>();

        /// <summary>
        /// Orders outside callers one at a time; the internal semaphore is also taken by abort
        /// cleanup, so cleanup cannot run in the middle of an operation.
        /// </summary>
        private readonly SemaphoreSlim _externalSemaphore = new SemaphoreSlim(1, 1);
        private readonly SemaphoreSlim _internalSemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Starts set; it is reset while a parent disconnect runs in the background, so connects
        /// and StopCommunicationAsync wait until the old parent connection is closed.
        /// </summary>
        private readonly AsyncManualResetEvent _disconnectFromParentFinished = new AsyncManualResetEvent(true);
        /// <summary>
        /// Reset by AbortCallback until abort cleanup has finished; low priority operations wait on
        /// it before taking the internal semaphore.
        /// </summary>
        private readonly AsyncManualResetEvent _highPrioFinished = new AsyncManualResetEvent(true);
        // Thread safe dictionary required, because the abort callback runs outside the command locks
        private readonly IDictionary<Guid, AbortCallback> _subConnections = new ConcurrentDictionary<Guid, AbortCallback>();

        /// <summary>
        /// Either the given parent, a CBX adapter wrapping it, or null when no parent is set.
        /// </summary>
        private IParentCommunicationAsync _parentCommunicationAsync;
        /// <summary>
        /// Holds a value only while the parent connection is open; null means the next connect must
        /// open a new one.
        /// </summary>
        private Guid? _communicationReference;
        #region Constructor
        public ModbusCommunicationController(Func<ModbusDeviceTcpAddress> addressGetter, Guid dtmSystemTag, IDtmComponentAsync dtmComponent,
            IEnumerable<ISubCommunicationController<IModbusCommunication>> subControllers, IDeviceTypeTesterAsync deviceTypeTester)
        {
            _addressGetter = addressGetter;
            _dtmSystemTag = dtmSystemTag;
            _dtmComponent = dtmComponent;
            _subControllers = subControllers;
            _deviceTypeTester = deviceTypeTester;
        }
        #endregion
        #region IModbusCommunication Methods
        /// <summary>
        /// A null callback yields a faulted task instead of a synchronous throw; this operation
        /// waits for any pending parent disconnect.
        /// </summary>
        public Task<Guid> ConnectAsync(AbortCallback abortCallback, CancellationToken cancellationToken)
        {
            if (abortCallback == null)
            {
                return Task.FromException<Guid>(new ArgumentNullException(nameof(abortCallback)));
            }
            return ExecuteLowPrioOperation(() => ConnectLocked(abortCallback, cancellationToken), cancellationToken, true);
        }

        /// <summary>
        /// Does not wait for a pending parent disconnect, because the reference is already cleared
        /// then and the request fails at once with a connection aborted error.
        /// </summary>
        public Task<IEnumerable<ModbusTransactionResponse>> CommunicationRequestAsync(IEnumerable<ModbusTransactionRequest> request, CancellationToken cancellationToken)
        {
            return ExecuteLowPrioOperation(() => CommunicationRequestLocked(request, cancellationToken), cancellationToken, false);
        }

        /// <summary>
        /// Not cancellable, and it waits for any pending parent disconnect before running.
        /// </summary>
        public Task DisconnectAsync(Guid communicationReference)
        {
            return ExecuteLowPrioOperation(() => DisconnectLocked(communicationReference), true);
        }
        #endregion
        #region ISubCommunicationController
        /// <summary>
        /// Starts every child, then, in the background, connects and disconnects once, which opens
        /// the parent connection and reports the device type check result to the parent; any
        /// failure of this attempt is dropped.
        /// </summary>
        public void StartCommunication(ConnectMode onlineConnectMode)
        {
            foreach (var controller in _subControllers)
            {
                controller.StartCommunication(onlineConnectMode);
            }
            Task.Run(async () =>
            {
                try
                {
                    var communicationReference = await ConnectAsync(_ => { }, CancellationToken.None).ConfigureAwait(false);
                    await DisconnectAsync(communicationReference).ConfigureAwait(false);
                }
                catch
                {
                    // Ignore exceptions of the initial connection attempt
                }
            });
        }

        /// <summary>
        /// Stops every child controller in parallel, each with its own progress, then waits until a
        /// background parent disconnect, if any, has finished.
        /// </summary>
        public async Task StopCommunicationAsync(IProgress<ProgressInfo> progress)
        {
            await Task.WhenAll(_subControllers.Select(controller => controller.StopCommunicationAsync(new Progress<ProgressInfo>()))).ConfigureAwait(false);
            await _disconnectFromParentFinished.WaitAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// When the parent channel supports the CBX protocol, the parent is wrapped in an adapter
        /// that turns Modbus into CBX; children receive this controller as their parent, or null
        /// when the parent is removed.
        /// </summary>
        public void SetParentCommunication(IParentCommunicationAsync parentCommunication)
        {
            if (parentCommunication == null)
            {
                _parentCommunicationAsync = null;
            }
            else if (CbxIsUsed())
            {
                _parentCommunicationAsync = new Communication.CbxAdapters.CbxParentCommunicationAdapterAsync(parentCommunication, new Communication.CbxAdapters.ModbusToCbxTransformer("ACT20C-GTW-100-MTCP"));
            }
            else
            {
                _parentCommunicationAsync = parentCommunication;
            }
            foreach (var subController in _subControllers)
            {
                subController.SetParentCommunication(_parentCommunicationAsync != null
                    ? this
                    : null);
            }
        }
        #endregion
        #region SubController Communication

        /// <summary>
        /// Only the first sub-connection opens the parent connection and registers AbortCallback
        /// with it. The type check calls CommunicationRequestLocked directly, because this method
        /// already holds both semaphores and the public request method would wait on them forever.
        /// </summary>
        private async Task<Guid> ConnectLocked(AbortCallback abortCallback, CancellationToken cancellationToken)
        {
            if (!_communicationReference.HasValue)
            {
                ModbusDeviceTcpAddress address = _addressGetter();
                ModbusConnectRequest request = new ModbusConnectRequest(_dtmSystemTag, Fdt.Modbus.ModbusTCPInfo.ProtocolId, address);
                var connectResponse = await _parentCommunicationAsync.ConnectAsync(request, AbortCallback, _emptyProgress, cancellationToken).ConfigureAwait(false);
                _communicationReference = connectResponse.CommunicationReference;

                var typeCheckResult = await _deviceTypeTester.CheckDeviceTypeAsync(
                        new DeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse>(CommunicationRequestLocked))
                    .ConfigureAwait(false);
                _parentCommunicationAsync.SetDeviceTypeCheckResult(typeCheckResult);
                // For a wrong device the reference is cleared at once, so later requests see no
                // connection. The parent is closed in the background while the event is reset so
                // that the next connect waits for it, and the connect is refused.
                if (typeCheckResult != DeviceTypeCheckResult.ExpectedDevice)
                {
                    _disconnectFromParentFinished.Reset();
                    var oldCommunicationReference = _communicationReference.Value;
                    _communicationReference = null;
                    Task.Run(async () =>
                    {
                        try
                        {
                            await _parentCommunicationAsync.DisconnectAsync(new ModbusDisconnectRequest(oldCommunicationReference), _emptyProgress).ConfigureAwait(false);
                        }
                        catch (Exception e)
                        {
                            _dtmComponent.Logger.LogError(this, e, "Exception during disconnect.");
                        }
                        finally
                        {
                            _disconnectFromParentFinished.Set();
                        }
                    }).FireAndForget();
                    throw new FdtConnectRefusedException("Device Type Check failed.");
                }
            }

            // Each sub-connection gets a new Guid under which its abort callback is kept until
            // disconnect or abort.
            var result = Guid.NewGuid();
            _subConnections.Add(result, abortCallback);
            return result;
        }

        /// <summary>
        /// Called by the parent outside the command locks. The high priority event is reset first,
        /// so new operations stop before they can see stale state. Every sub-connection callback is
        /// then called, with a failing callback only logged. Cleanup is queued on the internal
        /// semaphore, so it starts after the running operation and after any pending parent
        /// disconnect.
        /// </summary>
        private void AbortCallback(AbortMessage abortmessage)
        {
            _highPrioFinished.Reset();
            foreach (var connection in _subConnections)
            {
                try
                {
                    connection.Value(abortmessage);
                }
                catch (Exception e)
                {
                    _dtmComponent.Logger.LogError(this, e, "Exception during abort.");
                }
            }
            _internalSemaphore.ExecuteWithSemaphoreAsync(async () =>
            {
                await _disconnectFromParentFinished.WaitAsync().ConfigureAwait(false);
                _subConnections.Clear();
                _communicationReference = null;
                _highPrioFinished.Set();
            }).FireAndForget();
        }

        private async Task<IEnumerable<ModbusTransactionResponse>> CommunicationRequestLocked(IEnumerable<ModbusTransactionRequest> request, CancellationToken cancellationToken)
        {
            // A missing reference and Guid.Empty both mean that no parent connection is open.
            var communicationReference = _communicationReference ?? Guid.Empty;
            if (communicationReference == Guid.Empty)
            {
                throw new FdtConnectionAbortedException();
            }

            // The parent expects its own list type, so the Modbus requests are copied into an
            // FdtList.
            FdtList<TransactionRequest> requests = new FdtList<TransactionRequest>();
            requests.AddRange(request);

            try
            {
                // Cast is deferred, so each response is converted to ModbusTransactionResponse
                // only when the result is enumerated.
                return (await _parentCommunicationAsync.CommunicationRequestAsync(requests, communicationReference, _emptyCommunicationProgress, cancellationToken).ConfigureAwait(false))
                        .Cast<ModbusTransactionResponse>();
            }
            catch (Exception ex)
            {
                //if there is a CBX then we do not want to show this if the PPM is not a CBX-PPM
                if (!CbxIsUsed() && !(ex is OperationCanceledException))
                {
                    // Without CBX, any failure other than cancellation counts as a lost
                    // connection: every sub-connection is told of the abort with empty details,
                    // the state is cleared, the parent is closed in the background with pending
                    // transactions aborted, and the caller gets a connection aborted exception
                    // wrapping the cause. With CBX, or on cancellation, the exception is rethrown
                    // unchanged and the connection is kept.
                    foreach (var callback in _subConnections)
                    {
                        callback.Value(new ModbusAbortMessage(callback.Key, new FdtList<AbortDetails>()));
                    }
                    _subConnections.Clear();
                    // The reference is captured before it is cleared, so the background task
                    // closes the connection that failed.
                    var oldCommunicationReference = _communicationReference.Value;
                    _communicationReference = null;
                    // Reset before the task starts, so no waiter can pass the event before the
                    // disconnect has begun.
                    _disconnectFromParentFinished.Reset();
                    Task.Run(async () =>
                    {
                        try
                        {
                            var disconnectRequest = new ModbusDisconnectRequest(oldCommunicationReference) { AbortPendingTransactions = true };
                            await _parentCommunicationAsync.DisconnectAsync(disconnectRequest, _emptyProgress).ConfigureAwait(false);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                        }
                        finally
                        {
                            _disconnectFromParentFinished.Set();
                        }
                    }).FireAndForget();

                    throw new FdtConnectionAbortedException("The connection has been aborted.", ex);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// An unknown id removes nothing. Only when no sub-connection is left is the parent
        /// connection closed, and the reference is cleared in finally even if that disconnect
        /// throws, so the next connect opens a fresh connection.
        /// </summary>
        private async Task DisconnectLocked(Guid subCommunicationReference)
        {
            // Fails while abort cleanup is pending so it does not remove a sub-connection from a
            // dictionary that is being cleared.
            if (!_highPrioFinished.IsSet)
            {
                throw new FdtConnectionAbortedException();
            }
            var communicationReference = _communicationReference ?? Guid.Empty;
            if (communicationReference == Guid.Empty)
            {
                throw new FdtConnectionAbortedException();
            }
            _subConnections.Remove(subCommunicationReference);
            if (!_subConnections.Any())
            {
                var request = new ModbusDisconnectRequest(communicationReference);
                //always do the Disconnect
                //(calling DisconnectAsync never means that the communication is lost, therefore there is no need to remove it)
                try
                {
                    await _parentCommunicationAsync.DisconnectAsync(request, _emptyProgress).ConfigureAwait(false);
                }
                finally
                {
                    _communicationReference = null;
                }
            }
        }

        /// <summary>
        /// Looks for the CBX protocol id among the parent channel's supported protocols; it is
        /// evaluated anew on each call.
        /// </summary>
        private bool CbxIsUsed()
        {
            return _dtmComponent.ParentCommunicationChannel.SupportedProtocols.Any(category => category.ProtocolId == Datatypes.Cbx.CbxInfo.ProtocolId);
        }

        /// <summary>
        /// The external semaphore is taken first, so only one caller at a time waits for abort
        /// cleanup and then competes with it for the internal semaphore. The token applies only to
        /// the semaphore waits, not to the event waits, and the semaphores are released in reverse
        /// order even when the operation throws.
        /// </summary>
        private async Task<TResult> ExecuteLowPrioOperation<TResult>(
            Func<Task<TResult>> operation,
            CancellationToken cancellationToken,
            bool waitForDisconnectFromParentFinished)
        {
            await _externalSemaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                await _highPrioFinished.WaitAsync().ConfigureAwait(false);
                await _internalSemaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
                if (waitForDisconnectFromParentFinished)
                {
                    await _disconnectFromParentFinished.WaitAsync().ConfigureAwait(false);
                }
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
        /// Same order of waits as the generic variant, but without a cancellation token;
        /// DisconnectAsync uses it.
        /// </summary>
        private async Task ExecuteLowPrioOperation(
            Func<Task> operation,
            bool waitForDisconnectFromParentFinished)
        {
            await _externalSemaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                await _highPrioFinished.WaitAsync().ConfigureAwait(false);
                await _internalSemaphore.WaitAsync().ConfigureAwait(false);
                if (waitForDisconnectFromParentFinished)
                {
                    await _disconnectFromParentFinished.WaitAsync().ConfigureAwait(false);
                }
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
        #endregion
    }
}
