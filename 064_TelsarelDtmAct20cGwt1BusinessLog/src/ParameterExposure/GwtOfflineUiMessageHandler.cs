using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using SydaRio.DtmManager;
using SydaRio.DtmManager.Globalization;
using Cynorix.Dtm;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types;
using SydaRio.DtmManager.Parameter.Types.Offline;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ParameterExposure
{
    /// <summary>
    ///   Implements the UI Messages routing for GWT specific communication.
    /// </summary>
    internal class GwtOfflineUiMessageHandler : IUiMessageHandler
    {
        #region Fields
        /// <summary>
        /// Kept so Unregister can ask the host for confirmation and log a failed write on close.
        /// </summary>
        private readonly IDtmComponentAsync _dtmComponent;
        private readonly OfflineParameterModel _offlineDataset;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISyncServiceAsync _syncService;
        private readonly Func<CommunicationState> _communicationStateGetter;
        private readonly IInstanceDataAsync _instanceData;
        private readonly CommonOfflineUiMessageHandler _commonOfflineUiMessageHandler;
        private readonly IWorkingCopy _workingCopy;
        #endregion

        #region Miscellaneous
        public GwtOfflineUiMessageHandler(IDtmComponentAsync dtmComponent, OfflineParameterModel offlineDataset, IEventAggregator eventAggregator,
            ISyncServiceAsync syncService, Func<CommunicationState> communicationStateGetter, IInstanceDataAsync instanceData,
            IIdentificationDataService identificationDataService, IResourceProvider resourceProvider, Fdt.Frame.Storage.IDataset dataset)
        {
            _dtmComponent = dtmComponent;
            _offlineDataset = offlineDataset;
            _eventAggregator = eventAggregator;
            _syncService = syncService;
            _communicationStateGetter = communicationStateGetter;
            _instanceData = instanceData;
            // One working copy is created here and shared with the common handler, so network
            // resets below act on the same edits the user sees.
            _workingCopy = _offlineDataset.CreateWorkingCopy();
            _commonOfflineUiMessageHandler = new CommonOfflineUiMessageHandler(_workingCopy, _eventAggregator,
                identificationDataService, resourceProvider, _offlineDataset, dataset);

            // Register event handler for connection state changes to handle dirty network settings.
            _eventAggregator.ConnectionStateChanged += HandleConnectionStateChanged;
        }
        #endregion

        #region Public Methods
        /// <summary>
        ///   Processes the request message and calls one of the provided services.
        /// </summary>
        /// <param name="requestMessage">
        ///   Received UI function request message.
        /// </param>
        /// <param name="cancellationToken">
        ///   (optional) A token that allows cancelling the task.
        /// </param>
        /// <returns>
        ///   Returned response message.
        /// </returns>
        public Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage requestMessage, CancellationToken cancellationToken)
        {
            // Lock requests are answered here with an empty response and never reach the common
            // handler.
            if (requestMessage is LockDataRequestMessage)
                return Task.FromResult<DtmResponseMessage>(new LockDataResponseMessage());

            return _commonOfflineUiMessageHandler.ProcessMessageAsync(requestMessage, cancellationToken);
        }

        /// <summary>
        ///    Unregisters evaluation of incoming UI messages.
        /// </summary>
        public void Unregister()
        {
            // The common handler is unregistered first, so no further UI message is routed while
            // the close-time sync runs.
            _commonOfflineUiMessageHandler.Unregister();

            // Unregister event handler
            _eventAggregator.ConnectionStateChanged -= HandleConnectionStateChanged;

            // Only an online session with unsent changes leads to the question; when offline or
            // unmodified, closing writes nothing.
            if (_communicationStateGetter.Invoke() == CommunicationState.Running && _instanceData.ModifiedInDtm == Cynorix.Dtm.DataAccess.ModificationInDtm.Modified)
            {
                // Wait blocks the calling thread until the user answers and any transfer ends; a
                // failure is logged and Unregister still returns normally.
                try
                {
                    // If possible without any risks write parameters to device.
                    SyncOnCloseAsync().Wait();
                }
                catch (Exception ex)
                {
                    // Wait wraps failures in an AggregateException, so the logged exception
                    // carries the inner cause.
                    _dtmComponent.Logger.LogError(ex, UserMessages.SyncAfterOfflineParameterizationFailed);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Asks the user whether the modified parameterization should be sent to the device and sends it if confirmed.
        /// </summary>
        /// <returns>A task that completes when the user has answered and any transfer is finished.</returns>
        private async Task SyncOnCloseAsync()
        {
            // ask user: "Do you want to send parameterization to device or keep the current parameter values saved in the device?"
            var result = await _dtmComponent.FrameApplication.FrameUi.ShowMessageBoxAsync(
                StyleGuideTextResources.ParameterizeMessageBox_DataSetChanged_Message,
                StyleGuideTextResources.ParameterizeMessageBox_DataSetChanged_Caption,
                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No).ConfigureAwait(false);

            // The default button is No, so dismissing the box leaves the device values unchanged;
            // the write passes no progress and cannot be cancelled.
            if (result == MessageBoxResult.Yes)
                await _syncService.StoreDataToDeviceAsync(null, CancellationToken.None).ConfigureAwait(false);
        }

        /// <summary>
        ///   Handles changes of the communication state to check for modified network settings.
        /// </summary>
        /// <param name="sender">
        ///   Not evaluated.
        /// </param>
        /// <param name="eventArgs">
        ///   Not evaluated.
        /// </param>
        private void HandleConnectionStateChanged(object sender, EventArgs eventArgs)
        {
            // Check if DTM lost connection (Reason -> CommunicationState == Offline by DTM?)
            if (_communicationStateGetter.Invoke() == CommunicationState.Stopped && ContainsDirtyNetworkSettings())
            {
                // Reset dirty network settings to last read values.
                ResetDirtyNetworkSettings();

                // The user is told after the reset, so the dialog describes values that have
                // already been restored.
                NotifyUserAboutNetworkSettingsReset();
            }
        }

        /// <summary>
        ///   Checks whether the network settings contains dirty values.
        /// </summary>
        /// <returns>
        ///   <code>True</code> on dirty parameters; otherwise <code>false</code>.
        /// </returns>
        private bool ContainsDirtyNetworkSettings()
        {
            var workingCopy = GetWorkingCopy();

            // Only the address and the port count as network settings; other dirty parameters
            // survive a dropped link.
            return workingCopy.ParameterAccess.GetParameter("IPv4Address").IsDirty ||
                   workingCopy.ParameterAccess.GetParameter("TCPPort").IsDirty;
        }

        /// <summary>
        ///   Resets the dirty network settings.
        /// </summary>
        private void ResetDirtyNetworkSettings()
        {
            // Get last read or user set values from model.
            var ipAddress = _offlineDataset.ParameterAccess.GetParameterValue<string>("IPv4Address");
            // These are taken from the offline model, not the working copy, so they hold the last
            // read or saved values rather than the edits.
            var port = _offlineDataset.ParameterAccess.GetParameterValue<uint>("TCPPort");

            var workingCopy = GetWorkingCopy();

            // Retrieve currently edited network settings from working copy.
            var localIpAddressParameter = (StringOfflineParameter)workingCopy.ParameterAccess.GetParameter("IPv4Address");
            // The casts assume these parameter types; any other type throws InvalidCastException
            // here.
            var localPortParameter = (UIntOfflineParameter)workingCopy.ParameterAccess.GetParameter("TCPPort");

            // Reset dirty parameters in working copy to last read or user set values from model.
            if (localIpAddressParameter.IsDirty)
            {
                localIpAddressParameter.Value = ipAddress;
            }
            // Only dirty values are restored, so a setting the user left untouched is not written
            // again.
            if (localPortParameter.IsDirty)
            {
                localPortParameter.Value = port;
            }

            // The UI is told to reload offline data so it shows the restored values.
            _dtmComponent.Functions.SendUiFunctionEvent(new SydaRio.DtmManager.DtmUiMessages.OfflineDataUpdateMessage());
        }

        /// <summary>
        ///   Retrieves the working copy for the current offline data set.
        /// </summary>
        /// <returns>
        ///		Working copy ob current offline data set.
        /// </returns>
        private IWorkingCopy GetWorkingCopy()
        {
            return _workingCopy;
        }

        private void NotifyUserAboutNetworkSettingsReset()
        {
            // With no frame UI the reset still happens but the user is not told.
            _dtmComponent.FrameApplication.FrameUi?.ShowMessageBox(BusinessLogicResources.InfoMessage_PendingNetworkSettingsReset_Message,
                BusinessLogicResources.InfoMessage_PendingNetworkSettingsReset_Caption, MessageBoxButton.OK);
        }
        #endregion
    }
}
