using System;
using System.Diagnostics.CodeAnalysis;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    using System.Collections.Generic;

    using SydaRio.DtmManager;
    using SydaRio.DtmManager.DtmUiMessages;
    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.ParameterExposure;

    /// <summary>
    /// This class provides an facility to share device parameter across different handlers
    /// in order to synchronize between online and offline state of the DTM.
    /// </summary>
    public class UserInterfaceConnector : UserInterfaceConnectorBase
    {
        private readonly IEventAggregator _eventAggregator;

        private readonly IMessageHandlerFactory _messageHandlerFactory;

        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserInterfaceConnector"/> class.
        /// </summary>
        /// <param name="deviceModel">The device model.</param>
        /// <param name="messageHandlerFactory">The message handler factory.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        public UserInterfaceConnector(
            DeviceModelBase deviceModel,
            IMessageHandlerFactory messageHandlerFactory,
            IEventAggregator eventAggregator)
            : base(deviceModel)
        {
            this._messageHandlerFactory = messageHandlerFactory;

            this._eventAggregator = eventAggregator;
            // These subscriptions let the aggregator hold a reference to this connector, so the
            // finalizer cannot run while the aggregator is alive. Callers must call Dispose to
            // detach the connector.
            this._eventAggregator.DatasetsSynced += this.HandleDatasetsSynced;
            this._eventAggregator.ParameterChanged += this.HandleParameterChanged;
            this._eventAggregator.DeviceLockStateChanged += this.HandleDeviceLockStateChanged;
        }

        /// <summary>
        /// Finalizes an instance of the UserInterfaceConnector class.
        /// </summary>
        ~UserInterfaceConnector()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Cleanup is already done at this point, so the finalizer is suppressed to avoid a
            // second pass.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Obtains a new MessageHandler for given function id
        /// </summary>
        /// <param name="functionId">The function identifier.</param>
        /// <returns>message handler instance to process a message with given function id.</returns>
        protected override UiMessageHandlerBase CreateMessageHandler(int functionId)
        {
            // Each call asks the injected factory for a handler for the given function id.
            return this._messageHandlerFactory.CreateMessageHandler(functionId);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing"><c>True</c> if managed resources should be disposed; otherwise, <c>false</c>.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                // Handlers are removed only on an explicit Dispose. From the finalizer the
                // aggregator may already have been finalized, so it must not be touched.
                if (disposing)
                {
                    // free managed resources
                    this._eventAggregator.DatasetsSynced -= this.HandleDatasetsSynced;
                    this._eventAggregator.ParameterChanged -= this.HandleParameterChanged;
                    this._eventAggregator.DeviceLockStateChanged -= this.HandleDeviceLockStateChanged;
                }

                // This is set on both paths, so any later Dispose or finalizer call does nothing.
                this._disposed = true;
            }
        }

        /// <summary>
        /// Returns a list of known UI messages to FDT handle / parse UI messages
        /// </summary>
        /// <returns>list of know message types for given UI connector.</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Signature is fixed and only overridden.")]
        protected override List<Type> GetKnownMessageTypes()
        {
            // The base list is extended rather than replaced. A message type missing from it
            // cannot be handled or parsed for this UI.
            var ret = base.GetKnownMessageTypes();
            ret.Add(typeof(GetSyncStateRequest));
            ret.Add(typeof(GetSyncStateResponse));
            ret.Add(typeof(SyncStateChangedMessage));
            ret.Add(typeof(SyncDtmAndDeviceDataRequest));
            ret.Add(typeof(SyncDtmAndDeviceDataResponse));
            ret.Add(typeof(ExtendedInitializeDtmUiResponse));
            ret.Add(typeof(LockDataRequestMessage));
            ret.Add(typeof(LockDataResponseMessage));
            ret.Add(typeof(GetDeviceLockStateRequestMessage));
            ret.Add(typeof(GetDeviceLockStateResponseMessage));
            ret.Add(typeof(CommunicationStateChangedEventMessage));
            ret.Add(typeof(LockStateChangedEventMessage));
            ret.Add(typeof(InvokeCommandRequest));
            ret.Add(typeof(InvokeCommandResponse));
            ret.Add(typeof(IdentificationDataUpdateEventMessage));
            ret.Add(typeof(GetDeviceDataComparisonResultRequest));
            ret.Add(typeof(GetDeviceDataComparisonResultResponse));
            ret.Add(typeof(RegisterCyclicUpdateRequestMessage));
            ret.Add(typeof(RegisterCyclicUpdateResponseMessage));
            ret.Add(typeof(GetControlDataUpdateEventMessage));
            ret.Add(typeof(ObserveDataUpdateEventMessage));
            ret.Add(typeof(ErrorConditionEventMessage));
            return ret;
        }

        /// <summary>
        /// Handles the DatasetsSynced event of the EventAggregator.
        /// </summary>
        private void HandleDatasetsSynced(object sender, EventArgs e)
        {
            // The message is built without arguments, so the UI receives no sync state here. It
            // can ask for the state with GetSyncStateRequest, which is registered above.
            this.SendUiEvent(new SyncStateChangedMessage());
        }

        private void HandleDeviceLockStateChanged(object sender, DeviceLockStateChangedEventArgs e)
        {
            // The new lock state travels inside the message, so the UI needs no separate request
            // to read it.
            this.DeviceModel.DtmComponent.Functions.SendUiFunctionEvent(new LockStateChangedEventMessage(e.NewDeviceLockState));
        }

        /// <summary>
        /// Handles the ParameterChanged event of the EventAggregator.
        /// </summary>
        protected virtual void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            // Offline changes always refresh the UI. Online changes do so only when a sync caused
            // them, and any other online change sends nothing.
            if (e.DataSource == DataSource.Offline)
            {
                this.SendUiEvent(new OfflineDataUpdateMessage());
            }
            else if (e.DataSource == DataSource.Online && e.TriggeredBySync)
            {
                this.SendUiEvent(new OnlineParametersChangedEventData());
            }
        }

        private void SendUiEvent(Cynorix.Dtm.DtmEventMessage eventMessage)
        {
            this.DeviceModel.DtmComponent.Functions.SendUiFunctionEvent(eventMessage);
        }
    }
}
