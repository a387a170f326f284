/*
 * Handles UI messages that work on the offline dataset and adds two steps to the shared base
 * handling. After changes are applied, it raises a ParameterChanged event with source Offline and
 * no id list. Initialization answers with identification data taken from the working copy. On
 * unregister, if the instance data was modified, the DTM is online and all transfers are
 * supported, the user is asked whether to write the dataset to the device before the base cleanup
 * runs.
 */
using Cynorix.Dtm;

using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.ParameterExposure;

using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// This class handles events from the GUI which doesn't require device communication.
    /// </summary>
    public class OfflineUiMessageHandler : OfflineUiMessageHandlerBase
    {
        private readonly DeviceModelBase _deviceModel;
        private readonly IEventAggregator _eventAggregator;
        private readonly IIdentificationDataService _identificationDataService;
        private readonly ISyncService _syncService;

        public OfflineUiMessageHandler(
            DeviceModelBase deviceModel,
            IIdentificationDataService identificationDataService,
            IEventAggregator eventAggregator,
            ISyncService syncService)
            : base(deviceModel)
        {
            this._identificationDataService = identificationDataService;
            this._eventAggregator = eventAggregator;
            this._deviceModel = deviceModel;
            this._syncService = syncService;
        }


        protected override DtmResponseMessage HandleApplyChangesRequest(ApplyChangesRequest applyChangesRequest)
        {
            DtmResponseMessage responseMessage = base.HandleApplyChangesRequest(applyChangesRequest);
            // Only an accepted apply is announced; a discarded change set raises no event. The
            // null id list names no specific parameters, which is why the observe handler ignores
            // this event.
            if (applyChangesRequest.Apply)
            {
                this._eventAggregator.OnParameterChanged(
                    null,
                    DataSource.Offline,
                    false,
                    true,
                    false);
            }

            return responseMessage;
        }

        protected override DtmResponseMessage HandleInitializeDtmUiRequest(InitializeDtmUiRequest initializeDtmUiRequest)
        {
            // The base call runs first and its response is discarded. The returned message
            // replaces it with identification data read from the working copy registered under the
            // request's InvokeId.
            base.HandleInitializeDtmUiRequest(initializeDtmUiRequest);

            var identificationData =
            this._identificationDataService.GetIdentificationData(
                this.GetWorkingCopy(initializeDtmUiRequest.InvokeId).ParameterAccess);

            return new ExtendedInitializeDtmUiResponse { IdentificationData = identificationData };
        }


        public override void Unregister()
        {
            // All three conditions must hold. In any other case the dataset is left as it is and
            // only the base cleanup runs.
            if (
                this.DeviceModel.InstanceData.ModifiedInDtm == Cynorix.Dtm.DataAccess.ModificationInDtm.Worked
                && this.DeviceModel.CommunicationProvider.IsDtmOnline()
                && this.DeviceModel.OnlineOperations.SupportedTransfers == SupportedTransfer.All)
            {
                this.SyncOnClose();
            }

            base.Unregister();
        }


        private void SyncOnClose()
        {
            // The dialog defaults to No, so the device is written only when the user explicitly
            // answers Yes.
            if (
                this.DeviceModel.DtmComponent.FrameApplication.FrameUi.ShowMessageBox(
                    StyleGuideTextResources.ParameterizeMessageBox_DataSetChanged_Message,
                    StyleGuideTextResources.ParameterizeMessageBox_DataSetChanged_Caption,
                    global::System.Windows.MessageBoxButton.YesNo,
                    global::System.Windows.MessageBoxImage.Question,
                    global::System.Windows.MessageBoxResult.No)
                == global::System.Windows.MessageBoxResult.Yes)
            {
                try
                {
                    // Failures are logged rather than thrown, so Unregister still reaches
                    // base.Unregister.
                    this._syncService.StoreDataToDevice();
                }
                catch (System.Exception ex)
                {
                    this.DeviceModel.DtmComponent.Logger.LogError(this, ex,
                        UserMessages.SyncAfterOfflineParameterizationFailed);
                }
            }

        }
    }
}
