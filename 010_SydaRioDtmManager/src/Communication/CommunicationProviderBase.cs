/*
 * Shares one connection to the parent communication channel among many logical connection ids
 * handed out to callers, and drives it through a state machine guarded by _stateLock. Each state
 * sets or resets three ManualResetEvents, and callers block on them to learn whether a connect
 * attempt ended as established, not established, or failed its device type check. A connect starts
 * at once in StartCommunication (Normal mode) or on the first GetConnection (Simulation mode). It
 * then runs ConnectCallback, the subclass's CheckDeviceType and SetDeviceTypeCheckResult, which
 * marks the connection established or disconnects. Transaction requests for any logical id go to
 * the parent under the one parent reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace SydaRio.DtmManager.Communication
{
    public abstract class CommunicationProviderBase : ICommunicationProvider, ICommunicationController
    {
        /// <summary>
        /// The declaration order matters: IsDtmOnline treats every member from CommunicationAllowed
        /// onward as online, so reordering members changes its result. SetState maps each member to
        /// one pattern of the three wait events.
        /// </summary>
        protected enum CommunicationManagerState
        {
            Initial,
            CommunicationNotAllowed,
            CommunicationAllowed,
            Connecting,
            CheckingDeviceType,
            Disconnecting,
            DisconnectingDeviceTypeCheckFailed,
            ConnectionEstablished
        }

        private readonly FdtIntegration.DeviceModelBase _deviceModel;

        /// <summary>
        /// Each event mirrors a group of states (see SetState). At most one of the three is set at
        /// a time. In Connecting, CheckingDeviceType and Disconnecting all are reset, so waiters
        /// block until the transition ends.
        /// </summary>
        private ManualResetEvent _connectionNotEstablishedState = new ManualResetEvent(false);
        private ManualResetEvent _connectionEstablishedState = new ManualResetEvent(false);
        private ManualResetEvent _disconnectingDeviceTypeCheckFailedState = new ManualResetEvent(false);
        private readonly object _stateLock = new object();
        private CommunicationManagerState _state;
        /// <summary>
        /// Serializes GetConnection and CloseConnection, including their blocking waits, so only
        /// one of them runs at a time.
        /// </summary>
        private readonly object _connectOperationLock = new object();

        /// <summary>
        /// Logical connection ids returned by GetConnection; each of them maps to the single parent
        /// reference held in _communicationReference.
        /// </summary>
        private readonly List<Guid> _connections = new List<Guid>();
        private readonly object _connectionListLock = new object();

        /// <summary>
        /// Reference returned by the parent's EndConnect; Guid.Empty while no parent connection is
        /// held.
        /// </summary>
        private Guid _communicationReference;
        /// <summary>
        /// Mode stored by StartCommunication; CloseConnection uses it to decide whether closing the
        /// last id also disconnects from the parent.
        /// </summary>
        private ConnectMode _connectMode;
        private bool _disposed;

        /// <summary>
        /// Pending parent connect, kept so CancelGetConnection can cancel it; both connect
        /// callbacks clear it.
        /// </summary>
        private IAsyncResult _connectAsyncResult;
        private readonly object _asyncResultLock = new object();

        protected abstract ConnectRequest CreateConnectRequest();

        protected abstract DisconnectRequest CreateDisconnectRequest(Guid communicationReference);

        /// <summary>
        /// The operation's result feeds SetDeviceTypeCheckResult; any result other than Identical,
        /// or an exception, leads to a disconnect from the parent.
        /// </summary>
        protected abstract void CheckDeviceType(ManualDtmOperation<DeviceTypeCheckResult> operation, Guid communicationReference);

        protected CommunicationProviderBase(FdtIntegration.DeviceModelBase deviceModel)
        {
            _deviceModel = deviceModel;
            // Starts in CommunicationNotAllowed, so GetConnection fails until StartCommunication
            // is called. The events are field initializers and already exist when SetState runs
            // here.
            SetState(CommunicationManagerState.CommunicationNotAllowed);
        }

        protected FdtIntegration.DeviceModelBase DeviceModel
        {
            get
            {
                return _deviceModel;
            }
        }

        protected OnlineState CurrentDtmOnlineState
        {
            get
            {
                return _deviceModel.DtmComponent.RuntimeInformation.DtmOnlineState;
            }
        }

        protected CommunicationManagerState CurrentState
        {
            get
            {
                lock (_stateLock)
                {
                    return _state;
                }
            }
        }

        void ICommunicationController.StartCommunication(ConnectMode onlineConnectMode)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }
            // Stored before starting, because CloseConnection later branches on it.
            _connectMode = onlineConnectMode;
            StartCommunication(onlineConnectMode);
        }

        IAsyncResult ICommunicationController.BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }
            // StopCommunication runs inside a DTM operation so EndStopCommunication can wait on it
            // and receive any disconnect exception through the operation.
            ManualDtmOperation communicationOperation = new ManualDtmOperation("StopCommunication", operation => StopCommunication(operation, progress), callback, asyncState);
            _deviceModel.DtmComponent.DtmOperation.Start(communicationOperation, DtmOperationExecutionType.Synchronous);
            return communicationOperation;
        }

        void ICommunicationController.EndStopCommunication(IAsyncResult asyncResult)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }
            DtmOperation ar = asyncResult as DtmOperation;
            if (ar == null)
            {
                throw new FdtInvalidReferenceException("Invalid asynchronous result.");
            }
            ar.Wait();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed == false)
            {
                if (disposing)
                {
                    if (_connectionNotEstablishedState != null)
                    {
                        _connectionNotEstablishedState.Close();
                    }

                    if (_connectionEstablishedState != null)
                    {
                        _connectionEstablishedState.Close();
                    }

                    if (_disconnectingDeviceTypeCheckFailedState != null)
                    {
                        _disconnectingDeviceTypeCheckFailedState.Close();
                    }
                }

                // Fields are nulled even when disposing is false, and _disposed turns later calls
                // into a no-op; the public members check _disposed and throw
                // ObjectDisposedException.
                _connectionNotEstablishedState = null;
                _connectionEstablishedState = null;
                _disconnectingDeviceTypeCheckFailedState = null;
                _disposed = true;
            }
        }

        public virtual IAsyncResult BeginGetConnection(AsyncCallback callback, object asyncState)
        {
            return BeginGetConnection(callback, null, asyncState);
        }

        public virtual IAsyncResult BeginGetConnection(AsyncCallback callback, ProgressCallback progressCallback, object asyncState)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }
            // GetConnection runs as an asynchronous DTM operation whose result is the new logical
            // connection id, read back by EndGetConnection.
            ManualDtmOperation<Guid> communicationOperation = new ManualDtmOperation<Guid>("GetConnection", (operation, token) => GetConnection(operation, token, progressCallback), callback, asyncState);
            _deviceModel.DtmComponent.DtmOperation.Start(communicationOperation, DtmOperationExecutionType.Asynchronous);
            return communicationOperation;
        }

        private void GetConnection(ManualDtmOperation<Guid> dtmOperation, DtmOperationCancellationToken token, ProgressCallback progressCallback)
        {
            // The whole body, including the blocking wait, holds _connectOperationLock, so a
            // second GetConnection or a CloseConnection waits until this connect attempt resolves.
            lock (_connectOperationLock)
            {
                if (CurrentState == CommunicationManagerState.CommunicationNotAllowed)
                {
                    dtmOperation.SetException(new FdtOperationFailedException("Invalid DTM Online State, please set DTM on-line first."));
                    return;
                }

                // A fresh id per call: two callers sharing one parent connection still get
                // distinct ids.
                Guid connectionId = Guid.NewGuid();

                lock (_stateLock)
                {
                    // Only CommunicationAllowed starts a connect. If a connection is already
                    // established, or a connect started by StartCommunication is in progress, this
                    // call just waits for its outcome; in ConnectionEstablished the wait returns
                    // true at once and only a new id is added.
                    if (_state == CommunicationManagerState.CommunicationAllowed)
                    {
                        ConnectRequest connectRequest = CreateConnectRequest();
                        // Cancellation is checked only before BeginConnect; once the connect has
                        // begun, cancelling goes through CancelGetConnection.
                        token.ThrowIfCancellationRequested();
                        // Set under _stateLock before BeginConnect, so no other caller sees
                        // CommunicationAllowed and connects a second time.
                        SetState(CommunicationManagerState.Connecting);
                        try
                        {
                            ConnectionAsyncResult = GetParentChannel().BeginConnect(
                                connectRequest,
                                ConnectAbortCallback,
                                progressCallback,
                                ConnectCallback,
                                dtmOperation.AsyncState);
                        }
                        catch
                        {
                            // Restores CommunicationAllowed so a later GetConnection can try
                            // again, and rethrows to fail the operation.
                            SetState(CommunicationManagerState.CommunicationAllowed);
                            throw;
                        }
                    }
                }

                // True only when the established event wins; the not-established event (connect
                // error, abort, disconnect) or a failed device type check both report failure.
                if (WaitForGetConnectionResult())
                {
                    AddConnection(connectionId);
                    dtmOperation.SetResult(connectionId);
                }
                else
                {
                    dtmOperation.SetException(new FdtOperationFailedException("Could not connect to the device."));
                }
            }
        }

        public virtual Guid EndGetConnection(IAsyncResult asyncResult)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }
            ManualDtmOperation<Guid> ar = asyncResult as ManualDtmOperation<Guid>;
            if (ar == null)
            {
                throw new FdtInvalidReferenceException("Invalid asynchronous result.");
            }
            return ar.GetResult();
        }

        public virtual void CancelGetConnection(IAsyncResult asyncResult)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }
            ManualDtmOperation<Guid> ar = asyncResult as ManualDtmOperation<Guid>;
            if (ar == null)
            {
                throw new FdtInvalidReferenceException("Invalid asynchronous result.");
            }

            ar.Cancel();

            // The parent connect is cancelled only in synchronous online state while a connect is
            // pending; otherwise only the DTM operation is cancelled and a running connect
            // continues.
            if ((CurrentDtmOnlineState == OnlineState.Synchronous) &&
                (CurrentState == CommunicationManagerState.Connecting) &&
                (ConnectionAsyncResult != null))
            {
                GetParentChannel().CancelConnect(ConnectionAsyncResult);
            }
        }

        public virtual ManualDtmOperation BeginCloseConnection(Guid communicationReference, AsyncCallback callback)
        {
            // The id travels as the operation's AsyncState, which CloseConnection casts back to a
            // Guid.
            ManualDtmOperation communicationOperation = new ManualDtmOperation("CloseConnection", CloseConnection, callback, communicationReference);
            _deviceModel.DtmComponent.DtmOperation.Start(communicationOperation, DtmOperationExecutionType.Asynchronous);
            return communicationOperation;
        }

        public virtual void EndCloseConnection(IAsyncResult asyncResult)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }
            ManualDtmOperation ar = asyncResult as ManualDtmOperation;
            if (ar == null)
            {
                throw new FdtInvalidReferenceException("Invalid asynchronous result.");
            }
            ar.Wait();
        }

        public virtual IAsyncResult BeginCommunicationRequest(
            FdtList<TransactionRequest> request,
            Guid communicationReference,
            ProgressCallback<FdtList<TransactionResponse>> progress,
            AsyncCallback callback,
            object asyncState)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }
            // The caller's logical id is only validated; the parent call uses the shared
            // _communicationReference.
            if (!ExistingConnection(communicationReference))
            {
                throw new FdtOperationFailedException("Invalid communicationReference or connection has been aborted by parent channel.");
            }
            return GetParentChannel().BeginCommunicationRequest(request, _communicationReference, progress, callback, asyncState);
        }

        public virtual FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }
            return GetParentChannel().EndCommunicationRequest(asyncResult);
        }

        public virtual void CancelCommunicationRequest(IAsyncResult asyncResult)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }
            GetParentChannel().CancelCommunicationRequest(asyncResult);
        }

        public bool IsDtmOnline()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }
            // True for CommunicationAllowed and every later enum member, including Connecting and
            // Disconnecting.
            return (CurrentState >= CommunicationManagerState.CommunicationAllowed);
        }

        public void Release()
        {
            // Disposes like Dispose but without GC.SuppressFinalize.
            Dispose(true);
        }

        public Guid GetConnectionCommunicationReference(Guid communicationReference)
        {
            if (!ExistingConnection(communicationReference))
            {
                throw new FdtOperationFailedException("Invalid communicationReference.");
            }
            // Every valid logical id maps to the same parent reference.
            return _communicationReference;
        }

        /// <summary>
        /// State and event pattern change together under _stateLock, so CurrentState and the events
        /// agree once the lock is released.
        /// </summary>
        protected void SetState(CommunicationManagerState state)
        {
            lock (_stateLock)
            {
                _state = state;
                // Initial, CommunicationNotAllowed and CommunicationAllowed all mean no parent
                // connection and release waiters with a not-established result.
                if (_state == CommunicationManagerState.Initial)
                {
                    _connectionNotEstablishedState.Set();
                    _connectionEstablishedState.Reset();
                    _disconnectingDeviceTypeCheckFailedState.Reset();
                }
                else if (_state == CommunicationManagerState.CommunicationNotAllowed)
                {
                    _connectionNotEstablishedState.Set();
                    _connectionEstablishedState.Reset();
                    _disconnectingDeviceTypeCheckFailedState.Reset();
                }
                else if (_state == CommunicationManagerState.CommunicationAllowed)
                {
                    _connectionNotEstablishedState.Set();
                    _connectionEstablishedState.Reset();
                    _disconnectingDeviceTypeCheckFailedState.Reset();
                }
                else if (_state == CommunicationManagerState.ConnectionEstablished)
                {
                    // Releases waiters with success: index 0 in both WaitAny calls.
                    _connectionNotEstablishedState.Reset();
                    _connectionEstablishedState.Set();
                    _disconnectingDeviceTypeCheckFailedState.Reset();
                }
                else if (_state == CommunicationManagerState.Connecting)
                {
                    // Transient states reset all events, so WaitForConnectionState and
                    // WaitForGetConnectionResult block until the next stable state.
                    _connectionNotEstablishedState.Reset();
                    _connectionEstablishedState.Reset();
                    _disconnectingDeviceTypeCheckFailedState.Reset();
                }
                else if (_state == CommunicationManagerState.Disconnecting)
                {
                    _connectionNotEstablishedState.Reset();
                    _connectionEstablishedState.Reset();
                    _disconnectingDeviceTypeCheckFailedState.Reset();
                }
                else if (_state == CommunicationManagerState.DisconnectingDeviceTypeCheckFailed)
                {
                    // Wakes only WaitForGetConnectionResult, so GetConnection fails as soon as the
                    // check fails instead of waiting for the disconnect; WaitForConnectionState
                    // keeps blocking until DisconnectCallback sets a stable state.
                    _connectionNotEstablishedState.Reset();
                    _connectionEstablishedState.Reset();
                    _disconnectingDeviceTypeCheckFailedState.Set();
                }
                else if (_state == CommunicationManagerState.CheckingDeviceType)
                {
                    _connectionNotEstablishedState.Reset();
                    _connectionEstablishedState.Reset();
                    _disconnectingDeviceTypeCheckFailedState.Reset();
                }
            }
        }

        protected virtual void StartCommunication(ConnectMode onlineConnectMode)
        {
            // Blocks until no connect or disconnect is in flight, so a new connect does not start
            // on top of one; the result is ignored.
            WaitForConnectionState();
            // Normal connects now and keeps the parent connection until StopCommunication;
            // Simulation only allows communication, and the first GetConnection connects.
            if (onlineConnectMode == ConnectMode.Normal)
            {
                lock (_stateLock)
                {
                    ConnectRequest connectRequest = CreateConnectRequest();
                    // Set before BeginConnect, so a connect callback that runs at once is not
                    // overwritten by Connecting.
                    CommunicationManagerState previousState = _state;
                    SetState(CommunicationManagerState.Connecting);
                    try
                    {
                        ConnectionAsyncResult = GetParentChannel().BeginConnect(
                            connectRequest,
                            ConnectAbortCallback,
                            null,
                            ConnectCallback,
                            null);
                    }
                    catch
                    {
                        SetState(previousState);
                        throw;
                    }
                }
            }
            else if (onlineConnectMode == ConnectMode.Simulation)
            {
                SetState(CommunicationManagerState.CommunicationAllowed);
            }
            else
            {
                throw new ArgumentException("Invalid onlinedConnectMode", "onlineConnectMode");
            }
            // The go-online event is sent right after the connect starts, without waiting for its
            // outcome.
            _deviceModel.DtmComponent.Functions.SendUiFunctionEvent(new DtmUiMessages.DtmGoOnlineEventData());
            _deviceModel.RefreshFunctions();
        }

        protected virtual void StopCommunication(ManualDtmOperation operation, ProgressCallback progress)
        {
            // Waits out any transition first. CommunicationAllowed holds no parent connection, so
            // only the state changes; any other stable state goes through the disconnect path.
            WaitForConnectionState();
            if (CurrentState == CommunicationManagerState.CommunicationAllowed)
            {
                SetState(CommunicationManagerState.CommunicationNotAllowed);
                operation.SetCompleted();
            }
            else
            {
                SetState(CommunicationManagerState.Disconnecting);
                try
                {
                    // Disconnects only if a parent reference is held, then drops every logical id,
                    // so ids handed out earlier are no longer found by ExistingConnection.
                    StopCommunication();
                    RemoveAllConnections();
                    SetState(CommunicationManagerState.CommunicationNotAllowed);
                    operation.SetCompleted();
                }
                catch (Exception exception)
                {
                    // On failure the state returns to ConnectionEstablished and the offline event
                    // is not sent.
                    operation.SetException(exception);
                    SetState(CommunicationManagerState.ConnectionEstablished);
                    return;
                }
            }
            _deviceModel.DtmComponent.Functions.SendUiFunctionEvent(new DtmUiMessages.DtmGoOfflineEventData());
            _deviceModel.RefreshFunctions();
        }

        protected bool WaitForConnectionState()
        {
            // True if established, false if not; SetState never sets both events together, so the
            // index is unambiguous.
            return ManualResetEvent.WaitAny(new[] { _connectionEstablishedState, _connectionNotEstablishedState }) == 0;
        }

        protected bool WaitForGetConnectionResult()
        {
            // Like WaitForConnectionState, plus the device-type-check-failed event, which also
            // yields false.
            return ManualResetEvent.WaitAny(new[] { _connectionEstablishedState, _connectionNotEstablishedState, _disconnectingDeviceTypeCheckFailedState }) == 0;
        }

        protected virtual IParentCommunication GetParentChannel()
        {
            return _deviceModel.DtmComponent.ParentCommunicationChannel.Communication;
        }

        /// <summary>
        /// Runs when the parent aborts the connection: the pending connect is forgotten and, if a
        /// parent reference was held, every logical id is dropped with it. Returning to
        /// CommunicationAllowed lets a later GetConnection reconnect.
        /// </summary>
        protected virtual void ConnectAbortCallback(AbortMessage abortmessage)
        {
            ConnectionAsyncResult = null;
            lock (_connectionListLock)
            {
                if (_communicationReference != Guid.Empty)
                {
                    _communicationReference = Guid.Empty;
                    _connections.Clear();
                }
            }
            SetState(CommunicationManagerState.CommunicationAllowed);
        }

        private void ConnectCallback(IAsyncResult asyncResult)
        {
            // Cleared first so CancelGetConnection no longer targets a connect that has finished.
            ConnectionAsyncResult = null;
            try
            {
                ConnectResponse result = GetParentChannel().EndConnect(asyncResult);
                _communicationReference = result.CommunicationReference;
            }
            catch
            {
                // A failed connect sets the not-established event, which ends waiting
                // GetConnection calls with failure.
                SetState(CommunicationManagerState.CommunicationAllowed);
                return;
            }

            // The connection is not yet reported established; waiters keep blocking until the
            // device type check finishes.
            SetState(CommunicationManagerState.CheckingDeviceType);
            ManualDtmOperation<DeviceTypeCheckResult> communicationOperation = new ManualDtmOperation<DeviceTypeCheckResult>("CheckDeviceType", operation => CheckDeviceType(operation, _communicationReference), CheckDeviceTypeCallback, null);
            _deviceModel.DtmComponent.DtmOperation.Start(communicationOperation, DtmOperationExecutionType.Asynchronous);
        }

        private void CheckDeviceTypeCallback(IAsyncResult asyncResult)
        {
            ManualDtmOperation<DeviceTypeCheckResult> ar = asyncResult as ManualDtmOperation<DeviceTypeCheckResult>;
            // An unexpected result object counts as CouldNotBeChecked, which, like every
            // non-Identical result, leads to a disconnect.
            if (ar == null)
            {
                SetDeviceTypeCheckResult(DeviceTypeCheckResult.CouldNotBeChecked);
                return;
            }
            DeviceTypeCheckResult deviceTypeCheckResult;
            try
            {
                deviceTypeCheckResult = ar.GetResult();
            }
            catch (Exception)
            {
                // An exception thrown by the check becomes CheckError.
                deviceTypeCheckResult = DeviceTypeCheckResult.CheckError;
            }
            SetDeviceTypeCheckResult(deviceTypeCheckResult);
        }

        private void SetDeviceTypeCheckResult(DeviceTypeCheckResult deviceTypeCheckResult)
        {
            // The parent is told the result before any state change.
            GetParentChannel().SetDeviceTypeCheckResult(deviceTypeCheckResult);
            if (deviceTypeCheckResult != DeviceTypeCheckResult.Identical)
            {
                try
                {
                    // Set before BeginDisconnect so GetConnection waiters fail at once.
                    SetState(CommunicationManagerState.DisconnectingDeviceTypeCheckFailed);
                    DisconnectRequest disconnectRequest = CreateDisconnectRequest(_communicationReference);
                    GetParentChannel().BeginDisconnect(disconnectRequest, null, DisconnectCallback, null);
                }
                catch (Exception)
                {
                    // If the disconnect cannot be started, the connection is kept and reported as
                    // established.
                    SetState(CommunicationManagerState.ConnectionEstablished);
                }
            }
            else
            {
                SetState(CommunicationManagerState.ConnectionEstablished);
            }
        }

        private void DisconnectCallback(IAsyncResult asyncResult)
        {
            try
            {
                GetParentChannel().EndDisconnect(asyncResult);
                // The reference is cleared only when EndDisconnect succeeds; in both cases the
                // method ends in CommunicationAllowed.
                _communicationReference = Guid.Empty;
            }
            catch (Exception)
            {
                SetState(CommunicationManagerState.ConnectionEstablished);
            }
            SetState(CommunicationManagerState.CommunicationAllowed);
        }

        private void StopCommunication()
        {
            // EndDisconnect blocks until the parent finishes; exceptions propagate to both
            // callers, which restore ConnectionEstablished.
            if (_communicationReference != Guid.Empty)
            {
                DisconnectRequest disconnectRequest = CreateDisconnectRequest(_communicationReference);
                IAsyncResult asyncResult = GetParentChannel().BeginDisconnect(disconnectRequest, null, null, null);
                GetParentChannel().EndDisconnect(asyncResult);
                _communicationReference = Guid.Empty;
            }
        }

        private void CloseConnection(ManualDtmOperation operation)
        {
            lock (_connectOperationLock)
            {
                // BeginCloseConnection stored the id as AsyncState.
                Guid connectionId = (Guid)operation.AsyncState;
                // Unknown or already closed ids complete without error, so closing twice does not
                // fail.
                if (ExistingConnection(connectionId) == false)
                {
                    operation.SetCompleted();
                    return;
                }

                // Example: Simulation mode with ids A and B: closing A only removes A; closing B,
                // now the last, also disconnects from the parent and returns to
                // CommunicationAllowed. In Normal mode the last id is not removed here and stays
                // valid until StopCommunication clears the list.
                bool lastConnection = LastConnection();
                if (lastConnection && (_connectMode == ConnectMode.Simulation))
                {
                    // Only an established connection is disconnected; if the wait ends in any
                    // other state, the id is just removed.
                    WaitForConnectionState();
                    if (CurrentState == CommunicationManagerState.ConnectionEstablished)
                    {
                        SetState(CommunicationManagerState.Disconnecting);
                        try
                        {
                            StopCommunication();
                            SetState(CommunicationManagerState.CommunicationAllowed);
                        }
                        catch (Exception exception)
                        {
                            SetState(CommunicationManagerState.ConnectionEstablished);
                            operation.SetException(exception);
                            return;
                        }
                    }
                }
                if ((lastConnection == false) || (_connectMode == ConnectMode.Simulation))
                {
                    RemoveConnection(connectionId);
                }
                operation.SetCompleted();
            }
        }

        private void AddConnection(Guid communicationReference)
        {
            lock (_connectionListLock)
            {
                _connections.Add(communicationReference);
            }
        }

        private void RemoveConnection(Guid communicationReference)
        {
            lock (_connectionListLock)
            {
                _connections.Remove(communicationReference);
            }
        }

        private void RemoveAllConnections()
        {
            lock (_connectionListLock)
            {
                _connections.Clear();
            }
        }

        /// <summary>
        /// A match on the parent reference also counts, so the value from
        /// GetConnectionCommunicationReference is accepted as well as logical ids.
        /// </summary>
        private bool ExistingConnection(Guid communicationReference)
        {
            bool foundIt;
            lock (_connectionListLock)
            {
                foundIt = ((communicationReference == _communicationReference) ||
                           _connections.Any(item => (item == communicationReference)));
            }
            return foundIt;
        }

        private bool LastConnection()
        {
            // Counts logical ids only, not the parent reference.
            return (ConnectionCount() == 1);
        }

        private int ConnectionCount()
        {
            int count;
            lock (_connectionListLock)
            {
                count = _connections.Count;
            }
            return count;
        }

        /// <summary>
        /// Has its own lock because connect callbacks, GetConnection and StartCommunication write
        /// it while CancelGetConnection reads it.
        /// </summary>
        private IAsyncResult ConnectionAsyncResult
        {
            get
            {
                lock (_asyncResultLock) return _connectAsyncResult;
            }
            set
            {
                lock (_asyncResultLock) _connectAsyncResult = value;
            }
        }
    }
}
