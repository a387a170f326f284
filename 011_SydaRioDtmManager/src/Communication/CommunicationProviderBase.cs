/*
 * Manages one device's online communication as a state machine, with two manual-reset events that
 * let other threads block until a state change finishes. Going online either only allows
 * communication, or connects at once through the parent channel. When a connect completes,
 * ConnectCallback stores the channel reference and starts a device type check, whose callback
 * either marks the connection established or disconnects back to CommunicationAllowed. Callers of
 * BeginGetConnection wait on the events and then receive a reference. The first reference is the
 * channel reference and later ones are new Guids, all kept in a list under its own lock. Requests
 * sent with any of these references go out on the single channel reference, and StopCommunication
 * and CloseConnection take the channel down with a blocking disconnect.
 */
namespace SydaRio.DtmManager.Communication
{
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
    using Cynorix.Dtm.CommonComponent.Schema;

    using SydaRio.DtmManager.DtmUiMessages;
    using SydaRio.DtmManager.FdtIntegration;

    /// <summary>
    /// Class to handle online communication. 
    /// </summary>
    public abstract class CommunicationProviderBase : ICommunicationController, IDisposable
    {
        #region Fields

        /// <summary>
        /// Supplies the DTM component (operation runner, UI functions, parent channel) and
        /// RefreshFunctions, which the online and offline paths call.
        /// </summary>
        private readonly DeviceModelBase _deviceModel;

        /// <summary>
        /// Changed only through SetState, which keeps the two events below in step with it.
        /// </summary>
        private CommunicationManagerState _state;

        /// <summary>
        /// Signalled in the settled offline states Initial, CommunicationNotAllowed and
        /// CommunicationAllowed. WaitForCommunicationAllowedState treats it as "settled but not
        /// connected".
        /// </summary>
        private ManualResetEvent _connectionNotEstablishedState = new ManualResetEvent(false);

        /// <summary>
        /// Signalled only in ConnectionEstablished. Both events are reset in Connecting,
        /// Disconnecting and CheckingDeviceType, so waiters block until one of the settled states
        /// is reached.
        /// </summary>
        private ManualResetEvent _connectionEstablishedState = new ManualResetEvent(false);

        /// <summary>
        /// Guards state writes and the check-then-connect sequence, so two callers cannot both
        /// start BeginConnect from CommunicationAllowed.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// References handed out by GetConnection. After a connect the first entry is the channel
        /// reference itself.
        /// </summary>
        private readonly List<Guid> _connections = new List<Guid>();

        /// <summary>
        /// Separate from _syncRoot, so connection bookkeeping never waits on a state change in
        /// progress.
        /// </summary>
        private readonly object _connectSyncObject = new object();

        private NetworkDataBase _networkData;

        /// <summary>
        /// Communication reference.
        /// </summary>
        protected Guid _communicationReference;

        /// <summary>
        /// Recorded by ICommunicationController.StartCommunication. CloseConnection uses it to
        /// decide whether closing the last reference also disconnects the channel.
        /// </summary>
        private ConnectMode _connectMode;

        /// <summary>
        /// Set once by Dispose(bool). After that, most public members throw
        /// ObjectDisposedException.
        /// </summary>
        private bool _disposed;

        #endregion

        /// <summary>
        /// Initializes a new instance of the CommunicationProviderBase class
        /// </summary>
        /// <param name="deviceModel">
        /// Model for the device
        /// </param>
        /// <param name="networkDataBase">
        /// Network parameters for the device 
        /// </param>
        protected CommunicationProviderBase(DeviceModelBase deviceModel, NetworkDataBase networkDataBase)
        {
            _deviceModel = deviceModel;
            this.NetworkData = networkDataBase;
            // Both events already exist because field initializers run before this body. Starting
            // in CommunicationNotAllowed signals the not-established event, so waiters do not
            // block, while BeginGetConnection rejects calls until the DTM goes online.
            this.SetState(CommunicationManagerState.CommunicationNotAllowed);
        }

        /// <summary>
        /// Possible Communication Manager states.
        /// </summary>
        protected enum CommunicationManagerState
        {
            /// <summary>
            /// Initial state.
            /// </summary>
            Initial,
            
            /// <summary>
            /// CommunicationNotAllowed state.
            /// </summary>
            CommunicationNotAllowed,

            /// <summary>
            /// CommunicationAllowed state.
            /// </summary>
            CommunicationAllowed,
            
            /// <summary>
            /// Connecting state.
            /// </summary>
            Connecting,
            
            /// <summary>
            /// Disconnecting.
            /// </summary>
            Disconnecting,

            /// <summary>
            /// Checking device type.
            /// </summary>
            CheckingDeviceType,

            /// <summary>
            /// ConnectionEstablished state.
            /// </summary>
            ConnectionEstablished,
        }

        /// <summary>
        /// Gets Network Data
        /// </summary>
        // ReSharper disable once ConvertToAutoPropertyWhenPossible
        public NetworkDataBase NetworkData
        {
            get
            {
                // Even this read-only accessor throws after disposal.
                if (_disposed)
                {
                    throw new ObjectDisposedException("The object has been disposed.");
                }

                return _networkData;
            }

            private set
            {
                _networkData = value;
            }
        }

        /// <summary>
        /// Gets Device Model
        /// </summary>
        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        /// <summary>
        /// The mode is stored before delegating, so a later CloseConnection sees how communication
        /// was started.
        /// </summary>
        void ICommunicationController.StartCommunication(ConnectMode onlineConnectMode)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }

            _connectMode = onlineConnectMode;

            this.StartCommunication(onlineConnectMode);
        }

        IAsyncResult ICommunicationController.BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }

            // The returned operation serves as the IAsyncResult. EndStopCommunication casts it
            // back to DtmOperation and waits on it.
            var operation = new ManualDtmOperation(
                "StopCommunication",
                (o) =>
                    {
                        this.StopCommunication(o, progress);
                    },
                callback,
                asyncState);
            _deviceModel.DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Synchronous);
            return operation;
        }

        void ICommunicationController.EndStopCommunication(IAsyncResult asyncResult)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }

            // Any object that is not a DtmOperation is rejected with ArgumentException instead of
            // being waited on.
            var dtmOperation = asyncResult as DtmOperation;
            if (dtmOperation == null)
            {
                throw new ArgumentException("Could not interpret the asynchronous result.", "asyncResult");
            }

            dtmOperation.Wait();
        }

        /// <summary>
        /// Disposes the instance of the class.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes or finalizes the instance of the class.
        /// </summary>
        /// <param name="disposing">
        /// Determines whether the code is run from explicit call to Dispose method or from finalizer.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose or Release calls return here without touching the handles again.
            if (_disposed)
            {
                return;
            }

            // The wait handles are closed only on an explicit dispose. The references are cleared
            // on both paths.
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
            }

            _connectionNotEstablishedState = null;
            _connectionEstablishedState = null;

            _disposed = true;
        }

        /// <summary>
        /// Starts retrieval of the reference used for communication requests.
        /// </summary>
        /// <param name="callback">The user callback to be called when the operation is complete.</param>
        /// <param name="asyncState">Asynchronous state passed to the callback.</param>
        /// <returns>Asynchronous result.</returns>
        public virtual IAsyncResult BeginGetConnection(AsyncCallback callback, object asyncState)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }

            // Fails fast when the DTM was never set online. Every other state passes and ends up
            // in the wait below.
            if (_state == CommunicationManagerState.CommunicationNotAllowed)
            {
                throw new FdtOperationFailedException("Invalid DTM Online State, please set DTM on-line first.");
            }

            lock (_syncRoot)
            {
                // Only CommunicationAllowed starts a new channel connect. In a transitional state
                // the call just waits for it to settle, and in ConnectionEstablished the wait
                // returns at once.
                if (_state == CommunicationManagerState.CommunicationAllowed)
                {
                    ConnectRequest connectRequest = this.CreateConnectRequest();
                    // Set before BeginConnect, so a connect callback that runs at once is not
                    // overwritten by Connecting.
                    this.SetState(CommunicationManagerState.Connecting);
                    try
                    {
                        ((ICommunication)this.GetParentChannel()).BeginConnect(connectRequest, this.ConnectAbortCallback, null, this.ConnectCallback, null);
                    }
                    catch
                    {
                        // Restores the state so a later call can retry. The exception still
                        // propagates to the caller.
                        this.SetState(CommunicationManagerState.CommunicationAllowed);
                        throw;
                    }
                }
            }

            Action<ManualDtmOperation<Guid>> operationAction =
                operation =>
                    {
                        // Blocks the operation until the state settles. True means the connection
                        // is established; false means it settled while disconnected.
                        if (this.WaitForCommunicationAllowedState())
                        {
                            // The first caller gets the channel reference and later callers get
                            // fresh Guids. Example: three calls after one connect return R, G1 and
                            // G2, leaving the list as [R, G1, G2], and requests with any of them
                            // are sent on R.
                            Guid connectionReference = this.ConnectionCount() == 0 ? this._communicationReference : Guid.NewGuid();
                            this.AddConnection(connectionReference);
                            operation.SetResult(connectionReference);
                        }
                        else
                        {
                            // Reached, for example, when a connect is aborted or fails, or when a
                            // failed device type check disconnects back to CommunicationAllowed.
                            operation.SetException(new ApplicationException("Could not connect to the device."));
                        }
                    };
            var dtmOperation = new ManualDtmOperation<Guid>("GetConnection", operationAction, callback, asyncState);

            _deviceModel.DtmComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Asynchronous);
            return dtmOperation;
        }

        /// <summary>
        /// Completes the asynchronous operation by retrieving the communication reference.
        /// </summary>
        /// <param name="asyncResult">Async Result Wrapper</param>
        /// <returns>Communication reference.</returns>
        public virtual Guid EndGetConnection(IAsyncResult asyncResult)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }

            // GetResult yields the Guid that operationAction set. The failure path sets an
            // exception instead of a result.
            var dtmOperation = asyncResult as ManualDtmOperation<Guid>;
            if (dtmOperation == null)
            {
                throw new ArgumentException("Invalid async result.", "asyncResult");
            }

            return dtmOperation.GetResult();
        }

        /// <summary>
        /// Starts the closing of communication session.
        /// </summary>
        /// <param name="communicationReference">Communication reference.</param>
        /// <param name="callback">The user callback to be called when the operation is complete.</param>
        /// <returns>Asynchronous result.</returns>
        public virtual ManualDtmOperation BeginCloseConnection(Guid communicationReference, AsyncCallback callback)
        {
            // The reference travels as the operation's async state, and CloseConnection reads it
            // back from AsyncState.
            var dtmOperation = new ManualDtmOperation(
                "CloseConnection",
                this.CloseConnection,
                callback,
                communicationReference);
            _deviceModel.DtmComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Asynchronous);
            return dtmOperation;
        }

        /// <summary>
        /// Finishes the close connection operation.
        /// </summary>
        /// <param name="asyncResult">Async Result Wrapper</param>
        public virtual void EndCloseConnection(IAsyncResult asyncResult)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }

            var operation = asyncResult as ManualDtmOperation;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asynchronous result.", "asyncResult");
            }

            operation.Wait();
        }

        /// <summary>
        /// Starts the communication request.
        /// </summary>
        /// <param name="request">List of requests.</param>
        /// <param name="communicationReference">Communication reference.</param>
        /// <param name="progress">Progress callback.</param>
        /// <param name="callback">The user callback to be called when the operation is complete.</param>
        /// <param name="asyncState">Asynchronous state passed to the callback.</param>
        /// <returns>Asynchronous result.</returns>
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

            // Accepts the current channel reference or any reference still in the list. Closed or
            // unknown references fail here.
            if (!this.ExistingConnection(communicationReference))
            {
                throw new FdtOperationFailedException("Invalid communicationReference.");
            }

            // Forwards the channel reference, not the caller's, so every handed-out reference is
            // an alias for the one channel connection.
            return ((ICommunication)this.GetParentChannel()).BeginCommunicationRequest(request, _communicationReference, progress, callback, asyncState);
        }

        /// <summary>
        /// Completes the communication request.
        /// </summary>
        /// <param name="asyncResult">Async Result Wrapper</param>
        /// <returns>FdtList of communication responses.</returns>
        public virtual FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }

            // The IAsyncResult came from the parent channel's Begin call, so the parent channel
            // completes it.
            return ((ICommunication)this.GetParentChannel()).EndCommunicationRequest(asyncResult);
        }

        /// <summary>
        /// Indicates whether the DTM is online.
        /// </summary>
        /// <returns>True if DTM is on-line, false if its off-line.</returns>
        public bool IsDtmOnline()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }

            // Relies on enum order. CommunicationAllowed and every member declared after it count
            // as online; Initial and CommunicationNotAllowed do not. Reordering the enum changes
            // this result.
            return _state >= CommunicationManagerState.CommunicationAllowed;
        }

        /// <summary>
        /// Releases the resources.
        /// </summary>
        public void Release()
        {
            // Performs the same cleanup as Dispose but does not call GC.SuppressFinalize.
            this.Dispose(true);
        }

        /// <summary>
        /// Sets the communication state.
        /// </summary>
        /// <param name="state">State.</param>
        protected void SetState(CommunicationManagerState state)
        {
            // State and event updates share one lock, so concurrent SetState calls cannot
            // interleave their Set and Reset pairs.
            lock (_syncRoot)
            {
                _state = state;
                // Never leaves both events set, so WaitAny cannot report established and
                // not-established at the same time.
                if (_state == CommunicationManagerState.Initial)
                {
                    _connectionNotEstablishedState.Set();
                    _connectionEstablishedState.Reset();
                }
                else if (_state == CommunicationManagerState.CommunicationNotAllowed)
                {
                    _connectionNotEstablishedState.Set();
                    _connectionEstablishedState.Reset();
                }
                else if (_state == CommunicationManagerState.CommunicationAllowed)
                {
                    _connectionNotEstablishedState.Set();
                    _connectionEstablishedState.Reset();
                }
                else if (_state == CommunicationManagerState.ConnectionEstablished)
                {
                    _connectionNotEstablishedState.Reset();
                    _connectionEstablishedState.Set();
                }
                else if (_state == CommunicationManagerState.Connecting)
                {
                    _connectionNotEstablishedState.Reset();
                    _connectionEstablishedState.Reset();
                }
                else if (_state == CommunicationManagerState.Disconnecting)
                {
                    _connectionNotEstablishedState.Reset();
                    _connectionEstablishedState.Reset();
                }
                else if (_state == CommunicationManagerState.CheckingDeviceType)
                {
                    _connectionNotEstablishedState.Reset();
                    _connectionEstablishedState.Reset();
                }
            }
        }

        /// <summary>
        /// Starts the communication. Depending on selected on-line mode start dialog or use settings from Network Parameters Dialog.
        /// </summary>
        /// <param name="onlineConnectMode">On-line mode.</param>
        protected virtual void StartCommunication(ConnectMode onlineConnectMode)
        {
            // Lets any transition in progress settle first; the result is ignored.
            // FdtCommunicationDialog connects immediately, whereas DtmNetworkParametersDialog only
            // marks the DTM online and leaves the connect to the first BeginGetConnection.
            this.WaitForCommunicationAllowedState();

            // If the the connection state is Online, start the communication dialog.
            if (onlineConnectMode == ConnectMode.FdtCommunicationDialog)
            {
                lock (_syncRoot)
                {
                    ConnectRequest connectRequest = this.CreateConnectRequest();

                    // Set before BeginConnect, so a connect callback that runs at once is not
                    // overwritten by Connecting.
                    CommunicationManagerState previousState = _state;
                    this.SetState(CommunicationManagerState.Connecting);
                    try
                    {
                        ((ICommunication)this.GetParentChannel()).BeginConnect(connectRequest, this.ConnectAbortCallback, null, this.ConnectCallback, null);
                    }
                    catch
                    {
                        this.SetState(previousState);
                        throw;
                    }
                }
            }
            else if (onlineConnectMode == ConnectMode.DtmNetworkParametersDialog)
            {
                // Just set it online.
                this.SetState(CommunicationManagerState.CommunicationAllowed);
            }
            else
            {
                throw new ArgumentException("Invalid onlinedConnectMode", "onlineConnectMode");
            }

            // Sent on both accepted modes, even though in dialog mode the connect may still be in
            // progress. The ArgumentException path skips the event and the refresh.
            this._deviceModel.DtmComponent.Functions.SendUiFunctionEvent(new DtmGoOnlineEventData());

            _deviceModel.RefreshFunctions();
        }

        /// <summary>
        /// Stops the communication. Take down the communication channel to the device. Current state is Online.
        /// </summary>
        /// <param name="operation">Operation to complete.</param>
        /// <param name="progress">Progress callback</param>
        protected virtual void StopCommunication(ManualDtmOperation operation, ProgressCallback progress)
        {
            // After this wait the state is settled. If communication was only allowed, there is no
            // channel to disconnect.
            this.WaitForCommunicationAllowedState();

            if (_state == CommunicationManagerState.CommunicationAllowed)
            {
                this.SetState(CommunicationManagerState.CommunicationNotAllowed);
                operation.SetCompleted();
            }
            else
            {
                // Every other settled state goes through the blocking disconnect, which does
                // nothing when no channel reference is held.
                this.SetState(CommunicationManagerState.Disconnecting);
                try
                {
                    this.StopCommunication();
                    // Drops every handed-out reference, so later requests using them fail the
                    // ExistingConnection check.
                    this.RemoveAllConnections();
                    this.SetState(CommunicationManagerState.CommunicationNotAllowed);
                    operation.SetCompleted();
                }
                catch (Exception ex)
                {
                    // On failure the state returns to ConnectionEstablished, the connection list
                    // is kept, and no offline event is sent.
                    operation.SetException(ex);
                    this.SetState(CommunicationManagerState.ConnectionEstablished);
                    return;
                }
            }

            this._deviceModel.DtmComponent.Functions.SendUiFunctionEvent(new DtmGoOfflineEventData());

            _deviceModel.RefreshFunctions();
        }

        /// <summary>
        /// Waits for communication allowed state.
        /// </summary>
        /// <returns>True if for CommunicationAllowed State.</returns>
        protected bool WaitForCommunicationAllowedState()
        {
            // WaitAny returns the index of a signalled handle, and index 0 is the established
            // event, so true means connected. There is no timeout: this blocks for as long as the
            // state stays transitional.
            var waitHandles = new WaitHandle[] { _connectionEstablishedState, _connectionNotEstablishedState };

            return WaitHandle.WaitAny(waitHandles) == 0;
        }

        /// <summary>
        /// Gets Parent Channel
        /// </summary>
        /// <returns>Parent channel.</returns>
        protected virtual IParentCommunication GetParentChannel()
        {
            // Every call to the parent channel in this class goes through this method.
            return _deviceModel.DtmComponent.ParentCommunicationChannel.Communication;
        }
        
        /// <summary>
        /// Create a communications ConnectRequest object
        /// </summary>
        /// <returns>ConnectRequest object Ready to pass to a communications Connect method</returns>
        protected abstract  Cynorix.Communication.ConnectRequest CreateConnectRequest();

        /// <summary>
        /// Create a communications DisconnectRequest object
        /// </summary>
        /// <param name="communicationReference">The connection to disconnect</param>
        /// <returns>A DisconnectRequest object Ready to pass to a communications Disconnect method</returns>
        protected abstract Cynorix.Communication.DisconnectRequest CreateDisconnectRequest(System.Guid communicationReference);

        /// <summary>
        /// Called to carry out the DeviceTypeCheck operation
        /// </summary>
        /// <param name="operation">ihe operation</param>
        /// <param name="communicationReference">The communications connection to use</param>
        protected abstract void CheckDeviceType(ManualDtmOperation<Cynorix.Dtm.DeviceTypeCheckResult> operation, Guid communicationReference);

        private void ConnectAbortCallback(AbortMessage abortmessage)
        {
            // An aborted connect returns to CommunicationAllowed, which wakes GetConnection
            // waiters on the failure path.
            this.SetState(CommunicationManagerState.CommunicationAllowed);
        }

        private void ConnectCallback(IAsyncResult asyncResult)
        {
            try
            {
                // Runs when the parent channel finishes BeginConnect. Any failure here returns the
                // state to CommunicationAllowed without starting a device type check.
                ConnectResponse connectResponse = this.GetParentChannel().EndConnect(asyncResult);

                // This reference is used for every request and disconnect, and it is the first
                // reference GetConnection hands out.
                _communicationReference = connectResponse.CommunicationReference;
            }
            catch
            {
                this.SetState(CommunicationManagerState.CommunicationAllowed);
                return;
            }

            // The established event stays reset during the check, so GetConnection waiters
            // continue only after the check result is known.
            this.SetState(CommunicationManagerState.CheckingDeviceType);
            
            // The check itself is left to the derived class and runs as an asynchronous DTM
            // operation that completes into CheckDeviceTypeCallback.
            var dtmOperation = new ManualDtmOperation<DeviceTypeCheckResult>("CheckDeviceType", (operation) =>
            {
                CheckDeviceType(operation, _communicationReference);  
            }, this.CheckDeviceTypeCallback, null);
            _deviceModel.DtmComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Asynchronous);
        }

        private void CheckDeviceTypeCallback(IAsyncResult asyncResult)
        {
            // An unexpected result type is reported as NotSupported. An exception from the check
            // is reported as Failed.
            var dtmOperation = asyncResult as ManualDtmOperation<DeviceTypeCheckResult>;
            if (dtmOperation == null)
            {
                this.SetDeviceTypeCheckResult(DeviceTypeCheckResult.NotSupported);
                return;
            }

            DeviceTypeCheckResult result;
            try
            {
                result = dtmOperation.GetResult();
            }
            catch (Exception)
            {
                result = DeviceTypeCheckResult.Failed;
            }

            this.SetDeviceTypeCheckResult(result);
        }

        private void SetDeviceTypeCheckResult(DeviceTypeCheckResult deviceTypeCheckResult)
        {
            // The parent channel is told the result before the local state changes.
            this.GetParentChannel().SetDeviceTypeCheckResult(deviceTypeCheckResult);

            // Only Failed triggers a disconnect. NotSupported and any other result still end in
            // ConnectionEstablished.
            if (deviceTypeCheckResult == DeviceTypeCheckResult.Failed)
            {
                // Perform disconnect and set the state to the CommunicationAllowed.
                try
                {
                    // A disconnect that starts successfully finishes in DisconnectCallback. If
                    // starting it throws, the state goes back to ConnectionEstablished.
                    this.SetState(CommunicationManagerState.Disconnecting);

                    var disconnectRequest = this.CreateDisconnectRequest(_communicationReference);
                    this.GetParentChannel().BeginDisconnect(disconnectRequest, null, this.DisconnectCallback, null);
                }
                catch (Exception)
                {
                    // Ignore exceptions and turn to the previous state.
                    this.SetState(CommunicationManagerState.ConnectionEstablished);
                }
            }
            else
            {
                this.SetState(CommunicationManagerState.ConnectionEstablished);
            }
        }

        private void DisconnectCallback(IAsyncResult asyncResult)
        {
            try
            {
                this.GetParentChannel().EndDisconnect(asyncResult);
            }
            catch (Exception)
            {
                // Ignore exceptions and turn to the previous state.
                this.SetState(CommunicationManagerState.ConnectionEstablished);
            }

            // Also runs after the catch, so the state ends in CommunicationAllowed even when
            // EndDisconnect threw.
            this.SetState(CommunicationManagerState.CommunicationAllowed);
        }

        private void StopCommunication()
        {
            // An empty reference means no channel connection exists. Begin and End run back to
            // back, so the caller blocks until the disconnect completes.
            if (_communicationReference != Guid.Empty)
            {
                var disconnectRequest = this.CreateDisconnectRequest(_communicationReference);
                var asyncResult = this.GetParentChannel().BeginDisconnect(disconnectRequest, null, null, null);
                this.GetParentChannel().EndDisconnect(asyncResult);
                // Cleared only after EndDisconnect returns. If the disconnect throws, the
                // reference stays set for a later attempt.
                _communicationReference = Guid.Empty;
            }
        }

        private void CloseConnection(ManualDtmOperation operation)
        {
            // The reference passed to BeginCloseConnection as async state.
            Guid communicationReference = (Guid)operation.AsyncState;
            // Unknown or already closed references complete without error.
            if (!this.ExistingConnection(communicationReference))
            {
                operation.SetCompleted();
                return;
            }

            // True when the list holds exactly one reference.
            var lastConnection = this.LastConnection();
            
            // Only in DtmNetworkParametersDialog mode does closing the last reference disconnect
            // the channel. Example: with [R, G1], closing G1 leaves [R]; closing R then
            // disconnects, the state becomes CommunicationAllowed, and the list is empty.
            if (lastConnection && _connectMode == ConnectMode.DtmNetworkParametersDialog)
            {
                // Closed DTM that have started communication.
                this.WaitForCommunicationAllowedState();

                if (_state == CommunicationManagerState.ConnectionEstablished)
                {
                    this.SetState(CommunicationManagerState.Disconnecting);
                    try
                    {
                        this.StopCommunication();
                        this.SetState(CommunicationManagerState.CommunicationAllowed);
                    }
                    catch (Exception ex)
                    {
                        this.SetState(CommunicationManagerState.ConnectionEstablished);
                        operation.SetException(ex);
                        return;
                    }
                }
            }

            // In FdtCommunicationDialog mode the last reference stays in the list, so the next
            // GetConnection sees a count of 1 and returns a fresh Guid.
            if (!lastConnection || _connectMode == ConnectMode.DtmNetworkParametersDialog)
            {
                this.RemoveConnection(communicationReference);
            }

            operation.SetCompleted();
        }

        private void AddConnection(Guid communicationReference)
        {
            lock (_connectSyncObject)
            {
                this._connections.Add(communicationReference);
            }
        }

        private void RemoveConnection(Guid communicationReference)
        {
            lock (_connectSyncObject)
            {
                this._connections.Remove(communicationReference);
            }
        }

        private void RemoveAllConnections()
        {
            lock (_connectSyncObject)
            {
                this._connections.Clear();
            }
        }

        private bool ExistingConnection(Guid communicationReference)
        {
            bool existingConnection = false;

            lock (_connectSyncObject)
            {
                // The channel reference is accepted even when it is not in the list, for example
                // after it has been closed in dialog mode.
                existingConnection = communicationReference == this._communicationReference || this._connections.Any(item => item == communicationReference);
            }

            return existingConnection;
        }

        private bool LastConnection()
        {
            return this.ConnectionCount() == 1;
        }

        private int ConnectionCount()
        {
            var count = 0;
            lock (_connectSyncObject)
            {
                count = this._connections.Count;
            }

            return count;
        }
    }
}
