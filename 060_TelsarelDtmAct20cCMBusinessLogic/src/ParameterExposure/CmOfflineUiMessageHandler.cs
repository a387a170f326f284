/*
 * Handles UI requests while the device is edited offline. Lock-data requests are answered here
 * with an empty response, and every other request goes to a shared common handler that works on a
 * working copy of the offline dataset and uses a CM-specific UI mapper. On close, the common
 * handler is unregistered first. If communication is running and the instance data is marked
 * modified, the user is then asked whether to store the changed data to the device. Any failure of
 * that close-time store is logged, not rethrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using Fdt.Frame.Storage;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure
{
    public class CmOfflineUiMessageHandler : IUiMessageHandler
    {
        private readonly IDtmComponentAsync _dtmComponent;


        private readonly ISyncServiceAsync _syncService;
        private readonly Func<CommunicationState> _communicationStateGetter;
        private readonly IInstanceDataAsync _instanceData;


        private readonly CommonOfflineUiMessageHandler _commonOfflineUiMessageHandler;

        public CmOfflineUiMessageHandler(IDtmComponentAsync dtmComponent,
            OfflineParameterModel offlineDataset,
            IEventAggregator eventAggregator,

            ISyncServiceAsync syncService,
            Func<CommunicationState> communicationStateGetter,
            IInstanceDataAsync instanceData,
            IIdentificationDataService identificationDataService,
            IResourceProvider resourceProvider,
            IDataset dataset)
        {
            _dtmComponent = dtmComponent;

            _syncService = syncService;
            _communicationStateGetter = communicationStateGetter;
            _instanceData = instanceData;


            // The working copy is created once, when the handler is built. The common handler
            // receives both the copy and the original offlineDataset.
            var workingCopy = offlineDataset.CreateWorkingCopy();
            _commonOfflineUiMessageHandler = new CommonOfflineUiMessageHandler(workingCopy, eventAggregator, identificationDataService, resourceProvider, offlineDataset, dataset, (provider, info) => new CmUiMapper(provider, info));
        }

        public Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage requestMessage,
            CancellationToken cancellationToken)
        {
            // Lock requests are answered at once with an empty LockDataResponseMessage and never
            // reach the common handler.
            if (requestMessage is LockDataRequestMessage)
            {
                return Task.FromResult((DtmResponseMessage)new LockDataResponseMessage());
            }

            return _commonOfflineUiMessageHandler.ProcessMessageAsync(requestMessage, cancellationToken);
        }

        public void Unregister()
        {
            // Unregistration happens on every close, whether or not the store prompt follows.
            _commonOfflineUiMessageHandler.Unregister();

            // The store prompt appears only when communication is running and the instance data
            // is marked as modified; otherwise closing just unregisters.
            if (_communicationStateGetter() == CommunicationState.Running
                && _instanceData.ModifiedInDtm == ModificationInDtm.Modified)
            {
                try
                {
                    // Wait blocks the closing thread until the dialog is answered and any store
                    // has finished. Failures arrive wrapped in an AggregateException, which the
                    // catch logs.
                    SyncOnCloseAsync().Wait();
                }
                catch (Exception e)
                {
                    _dtmComponent.Logger.LogError(e, UserMessages.SyncAfterOfflineParameterizationFailed);
                }
            }
        }

        private async Task SyncOnCloseAsync()
        {
            // No is the default result, so dismissing the dialog without choosing Yes skips the
            // store.
            var hardwareDetectionResult = await _dtmComponent.FrameApplication.FrameUi.ShowMessageBoxAsync(
                StyleGuideTextResources.ParameterizeMessageBox_DataSetChanged_Message,
                StyleGuideTextResources.ParameterizeMessageBox_DataSetChanged_Caption, MessageBoxButton.YesNo,
                MessageBoxImage.Question, MessageBoxResult.No).ConfigureAwait(false);

            if (hardwareDetectionResult == MessageBoxResult.Yes)
            {
                // A null progress and CancellationToken.None mean the store reports no progress
                // and cannot be cancelled once started.
                await _syncService.StoreDataToDeviceAsync(null, CancellationToken.None).ConfigureAwait(false);
            }
        }
    }
}
