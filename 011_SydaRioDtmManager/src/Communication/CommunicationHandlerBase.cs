/*
 * Tracks whether a device model is online and whether its parent communication channel is open,
 * and moves both between online and offline. Starting stores the connect mode, opens the parent
 * channel at once only in ConnectAlways mode, sets the online flag, sends a go-online UI event and
 * refreshes the device functions. Stopping is wrapped in a DtmOperation and run synchronously on
 * the component's scheduler; it always disconnects and then raises the matching go-offline event.
 * Disconnecting is asynchronous, so the connected flag is cleared only in the disconnect callback.
 * The two flags are read and written under one lock.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations.Atomic;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.Atomic;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;

namespace SydaRio.DtmManager.Communication
{
    public abstract class CommunicationHandlerBase : ICommunicationController
    {
        /// <summary>
        /// Source of the DTM component, and through it of the parent channel and the operation
        /// scheduler used below.
        /// </summary>
        private readonly DeviceModelBase _deviceModel;

        /// <summary>
        /// Guards only the two flag properties; _connectMode is read and written without it.
        /// </summary>
        private readonly object _lock = new object();

        private bool _isConnectedToParent;
        private bool _isOnline;
        /// <summary>
        /// Null until StartCommunication first runs, and while it is null a non-final disconnect
        /// does nothing.
        /// </summary>
        private ConnectMode? _connectMode;

        protected CommunicationHandlerBase(DeviceModelBase deviceModel)
        {
            _deviceModel = deviceModel;
            _isConnectedToParent = false;
        }

        protected bool IsConnectedToParent
        {
            get
            {
                lock (_lock)
                {
                    return _isConnectedToParent;
                }
            }
            set
            {
                lock (_lock)
                {
                    _isConnectedToParent = value;
                }
            }
        }

        protected bool IsOnline
        {
            get
            {
                lock (_lock)
                {
                    return _isOnline;
                }
            }
            set
            {
                lock (_lock)
                {
                    _isOnline = value;
                }
            }
        }

        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        void ICommunicationController.StartCommunication(ConnectMode onlineConnectMode)
        {
            StartCommunication(onlineConnectMode);
        }

        IAsyncResult ICommunicationController.BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The stop work runs inside a scheduled operation, and that operation is also the
            // IAsyncResult that EndStopCommunication later waits on.
            var dtmOperation = new DtmOperation(
                @"StopCommunication",
                context => StopCommunication(progress),
                callback,
                asyncState);

            var scheduler = GetScheduler();
            scheduler.Start(dtmOperation, DtmOperationExecutionType.Synchronous);

            return dtmOperation;
        }

        void ICommunicationController.EndStopCommunication(IAsyncResult asyncResult)
        {
            // Any IAsyncResult that is not a DtmOperation is rejected; Wait blocks until the stop
            // operation has finished.
            var asyncOperation = asyncResult as DtmOperation;
            if (asyncOperation == null)
            {
                throw new ArgumentException(@"Could not interpret the asynchronous result.", nameof(asyncResult));
            }
            asyncOperation.Wait();
        }

        protected virtual void StartCommunication(ConnectMode onlineConnectMode)
        {
            // Kept so that later non-final disconnects can check for DisconnectWhenOffline.
            _connectMode = onlineConnectMode;

            // In other modes the parent channel is not opened here; it stays closed until
            // ConnectToParentChannel is called.
            if (_connectMode == ConnectMode.ConnectAlways)
            {
                ConnectToParentChannel();
            }

            // Set before the UI event is sent, so IsDtmOnline already returns true when the event
            // goes out.
            IsOnline = true;

            _deviceModel.DtmComponent.Functions.SendUiFunctionEvent(new DtmGoOnlineEventData());
            _deviceModel.RefreshFunctions();
        }


        public bool IsDtmOnline()
        {
            return IsOnline;
        }

        protected virtual void StopCommunication(ProgressCallback progress)
        {
            // final is true, so the channel is closed whatever the connect mode.
            DisconnectFromParentChannel(true);

            // The online flag drops at once, but IsConnectedToParent stays true until the
            // disconnect callback has run.
            IsOnline = false;

            _deviceModel.DtmComponent.Functions.SendUiFunctionEvent(new DtmGoOfflineEventData());
            _deviceModel.RefreshFunctions();
        }

        public virtual void ConnectToParentChannel()
        {
            // Returns without action when already connected; EndConnect blocks until the connect
            // completes, and the flag is set only if it returns without throwing.
            if (!IsConnectedToParent)
            {
                var communication = GetParentChannel();
                var asyncResult = communication.BeginConnect(null, null, null, null, null);
                communication.EndConnect(asyncResult);

                IsConnectedToParent = true;
            }
        }

        public virtual void DisconnectFromParentChannel()
        {
            // A non-final request, so it closes the channel only in DisconnectWhenOffline mode.
            DisconnectFromParentChannel(false);
        }

        protected void DisconnectFromParentChannel(bool final)
        {
            if (IsConnectedToParent)
            {
                // For example, in ConnectAlways mode a non-final call leaves the channel open, and
                // only the final call from StopCommunication closes it.
                if (final || (_connectMode.HasValue && _connectMode == ConnectMode.DisconnectWhenOffline))
                {
                    // Asynchronous: this returns before the channel is closed, and the flag is
                    // reset in the callback.
                    GetParentChannel().BeginDisconnect(null, null, DisconnectFromParentChannelCallback, null);
                }
            }
        }

        protected IParentCommunication GetParentChannel()
        {
            return _deviceModel.DtmComponent.ParentCommunicationChannel.Communication;
        }

        private void DisconnectFromParentChannelCallback(IAsyncResult asyncResult)
        {
            GetParentChannel().EndDisconnect(asyncResult);
            // If EndDisconnect throws, this line is not reached and the flag stays true.
            IsConnectedToParent = false;
        }

        private IDtmOperationController GetScheduler()
        {
            return _deviceModel.DtmComponent.DtmOperation;
        }
    }
}
