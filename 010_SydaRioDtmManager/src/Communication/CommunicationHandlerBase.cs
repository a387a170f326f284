using System;
using System.Threading;

namespace SydaRio.DtmManager.Communication
{
    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Contract.Topology;

    using SydaRio.DtmManager.DtmUiMessages;
    using SydaRio.DtmManager.FdtIntegration;

    /// <summary>
    /// Represents a base class for handling communications.
    /// </summary>
    public abstract class CommunicationHandlerBase : ICommunicationController, IDisposable
    {
        /// <summary>
        /// Time out that is used for waiting in border case situations till a disconnect process
        /// has been completed.
        /// </summary>
        private const int WaitForDisconnectingTimeOut = 1000;

        /// <summary>
        /// Guards _isOnline and the connect and disconnect decisions, so that online-state checks
        /// and parent-channel calls are not interleaved between threads.
        /// </summary>
        private readonly object _internalLock = new object();
        /// <summary>
        /// Separate lock for the disconnecting flag and its event. The disconnect callback can take
        /// it without waiting for _internalLock, which a connecting thread may hold while it waits.
        /// </summary>
        private readonly object _stateLock = new object();
        private readonly DeviceModelBase _deviceModel;
        private bool _disconnecting;
        /// <summary>
        /// Signalled while no disconnect is pending and reset while one is running. A connect that
        /// arrives during a disconnect waits on it.
        /// </summary>
        private ManualResetEvent _nonDisconnectingState = new ManualResetEvent(false);
        private bool _disposed;
        private bool _isOnline;
        private ConnectMode? _connectMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationHandlerBase"/> class.
        /// </summary>
        /// <param name="deviceModel"></param>
        protected CommunicationHandlerBase(DeviceModelBase deviceModel)
        {
            _deviceModel = deviceModel;
            // Starts signalled, because no disconnect is pending at construction; otherwise the
            // first connect in a disconnection phase would wait for the full timeout.
            _nonDisconnectingState.Set();
        }

        /// <summary>
        /// Disposes this object.
        /// </summary>
        /// <remarks>
        /// This method is called by DTM Manager to release the object.
        /// </remarks>
        public void Release()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases allocated resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged ressources; false to releaser only unmanaged ressources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls from Release and Dispose do nothing after the first.
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                if (_nonDisconnectingState != null)
                {
                    _nonDisconnectingState.Close();
                }
            }

            // Cleared in both paths, so any later use of the event after disposal fails rather
            // than touching a closed handle.
            _nonDisconnectingState = null;

            _disposed = true;
        }

        /// <summary>
        /// Gets/sets a value indicating whether the DTM is in online mode.
        /// </summary>
        protected bool IsOnline
        {
            get
            {
                lock (_internalLock)
                {
                    return _isOnline;
                }
            }

            set
            {
                lock (_internalLock)
                {
                    _isOnline = value;
                }
            }
        }

        /// <summary>
        /// Gets the device model.
        /// </summary>
        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        #region ICommunicationController Members

        /// <summary>
        /// Starts the communication.
        /// </summary>
        /// <param name="onlineConnectMode">Communication mode, if online.</param>
        void ICommunicationController.StartCommunication(ConnectMode onlineConnectMode)
        {
            if (_disposed)
            {
                // The operation is started on the scheduler and returned. The caller passes it
                // back to EndStopCommunication, which only accepts a DtmOperation.
                throw new ObjectDisposedException("The object has been disposed.");
            }

            StartCommunication(onlineConnectMode);
        }

        IAsyncResult ICommunicationController.BeginStopCommunication(
            ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }

            DtmOperation operation = new DtmOperation(
                "StopCommunication", context =>
                {
                    StopCommunication(progress);
                },
                callback, asyncState);

            // The default execution type is used here, unlike the exclusive go-online operation in
            // StartCommunication.
            GetScheduler().Start(operation, default(DtmOperationExecutionType));
            return operation;
        }

        void ICommunicationController.EndStopCommunication(IAsyncResult asyncResult)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }

            DtmOperation operation = asyncResult as DtmOperation;
            if (operation == null)
            {
                throw new ArgumentException(
                    "Could not interpret the asynchronous result.", "asyncResult");
            }

            // Blocks until StopCommunication has run on the scheduler.
            operation.Wait();
        }

        #endregion

        /// <summary>
        /// Starts the communication.
        /// </summary>
        /// <param name="onlineConnectMode">Communication mode, if online.</param>
        protected virtual void StartCommunication(ConnectMode onlineConnectMode)
        {
            // Remembered so that later non-final disconnects know whether the channel may be
            // dropped between jobs.
            _connectMode = onlineConnectMode;
            // Only permanent mode connects at go-online, as a scheduled exclusive operation. In
            // on-demand mode no connection is made here, and the device is still reported online.
            if (_connectMode == ConnectMode.Permanent)
            {
                DtmOperation operation = new DtmOperation("GoOnline", context => ConnectToParentChannel());
                _deviceModel.DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Exclusive);
            }

            // The online flag is set and the UI event sent without waiting for the scheduled
            // connect to finish.
            IsOnline = true;
            _deviceModel.DtmComponent.Functions.SendUiFunctionEvent(new DtmGoOnlineEventData());
            _deviceModel.RefreshFunctions();
        }

        /// <summary>
        /// Gets a value indicating whether the device model is online.
        /// </summary>
        /// <returns>true, if the device model is online; otherwise false.</returns>
        public bool IsDtmOnline()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }

            return IsOnline;
        }

        /// <summary>
        /// Stops the communication.
        /// </summary>
        /// <param name="progress">Progress info.</param>
        /// <remarks>
        /// The communication provided by this device model is closed.
        /// </remarks>
        protected virtual void StopCommunication(ProgressCallback progress)
        {
            // A final disconnect closes the channel whatever the connect mode. Online state and UI
            // are updated afterwards, without waiting for the asynchronous disconnect to complete.
            DisconnectFromParentChannel(true);

            IsOnline = false;
            _deviceModel.DtmComponent.Functions.SendUiFunctionEvent(new DtmGoOfflineEventData());
            _deviceModel.RefreshFunctions();
        }

        /// <summary>
        /// Connects to the parent node.
        /// </summary>
        public virtual void ConnectToParentChannel()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }

            lock (_internalLock)
            {
                // If a disconnect is still in progress, waits up to WaitForDisconnectingTimeOut
                // (1000 ms) for it to finish. After the timeout it goes on anyway and checks the
                // state again.
                if (GetDtmOnlineState() == OnlineState.DisconnectionPhase1)
                {
                    // Waiting while holding _internalLock is possible because the disconnect
                    // callback only takes _stateLock.
                    _nonDisconnectingState.WaitOne(WaitForDisconnectingTimeOut);
                }

                // Connects only when the runtime reports the plain Online state; in any other
                // state this method does nothing.
                if (GetDtmOnlineState() == OnlineState.Online)
                {
                    IParentCommunication communication = GetParentChannel();
                    IAsyncResult asyncResult = communication.BeginConnect(null, null, null, null, null);
                    // Synchronous: EndConnect blocks this thread, still inside the lock, until the
                    // connect completes.
                    communication.EndConnect(asyncResult);
                }
            }
        }

        /// <summary>
        /// Disconnects from the parent node.
        /// </summary>
        public virtual void DisconnectFromParentChannel()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The object has been disposed.");
            }

            DisconnectFromParentChannel(false);
        }

        /// <summary>
        /// Disconnects from the parent node.
        /// </summary>
        /// <param name="final">A value indicating whether the DTM has to be taken offline and it is the last disconnect.</param>
        protected void DisconnectFromParentChannel(bool final)
        {
            lock (_internalLock)
            {
                // Acts only on a connected channel with no disconnect already pending, so
                // overlapping calls never start a second BeginDisconnect.
                if (GetDtmOnlineState() == OnlineState.Connected && !IsDisconnecting())
                {
                    // A non-final disconnect only drops the channel in on-demand mode. A permanent
                    // connection stays open until the final disconnect from StopCommunication.
                    if (final || (_connectMode.HasValue && _connectMode == ConnectMode.OnDemand))
                    {
                        // The flag is set before BeginDisconnect is called, so a callback that
                        // completes at once still resets it. It is cleared again if the call throws.
                        SetDisconnecting();
                        try
                        {
                            GetParentChannel().BeginDisconnect(null, null, DisconnectFromParentChannelCallback, null);
                        }
                        catch
                        {
                            ResetDisconnecting();
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the parent channel.
        /// </summary>
        /// <returns>Created <see cref="Fdt.Dtm.CommonComponent.Contract.Topology.IParentCommunication"/> instance.</returns>
        protected IParentCommunication GetParentChannel()
        {
            return _deviceModel.DtmComponent.ParentCommunicationChannel.Communication;
        }

        /// <summary>
        /// Handles the disconnect callback.
        /// </summary>
        private void DisconnectFromParentChannelCallback(IAsyncResult asyncResult)
        {
            GetParentChannel().EndDisconnect(asyncResult);
            // Signals _nonDisconnectingState, which releases any connect waiting in
            // ConnectToParentChannel.
            ResetDisconnecting();
        }

        /// <summary>
        /// Gets the operation scheduler.
        /// </summary>
        /// <returns>Instance of the IsDtmOperationController class.</returns>
        private IDtmOperationController GetScheduler()
        {
            return _deviceModel.DtmComponent.DtmOperation;
        }

        /// <summary>
        /// Gets the DTM online state.
        /// </summary>
        /// <returns>Gets a <see cref="Fdt.Dtm.OnlineState"/> value.</returns>
        private OnlineState GetDtmOnlineState()
        {
            return _deviceModel.DtmComponent.RuntimeInformation.DtmOnlineState;
        }

        /// <summary>
        /// Sets a value indicating whether DTM Manager is in the process of disconnecting.
        /// </summary>
        private void SetDisconnecting()
        {
            lock (_stateLock)
            {
                _disconnecting = true;
                // Reset while _stateLock is held, so the flag and the event never disagree for a
                // reader that takes the same lock.
                _nonDisconnectingState.Reset();
            }
        }

        /// <summary>
        /// Clears a value indicating whether DTM Manager is in the process of disconnecting.
        /// </summary>
        private void ResetDisconnecting()
        {
            lock (_stateLock)
            {
                _disconnecting = false;
                _nonDisconnectingState.Set();
            }
        }

        /// <summary>
        /// Gets a value indicating whether DTM Manager is in the process of disconnecting.
        /// </summary>
        /// <returns>true, if DTM Manager is in the process of disconnecting; otherwise false.</returns>
        private bool IsDisconnecting()
        {
            lock (_stateLock)
            {
                return _disconnecting;
            }
        }
    }
}
