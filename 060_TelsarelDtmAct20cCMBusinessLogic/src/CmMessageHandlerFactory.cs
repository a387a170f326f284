/*
 * Builds the message handler behind each user interface function of this DTM. The constructor only
 * stores the shared services. Every CreateUiMessageHandler call constructs a fresh handler
 * selected by the function id and hands it the subset of those services it needs. Handlers
 * therefore share the event aggregator, communication objects, cyclic-update controller and
 * locking service, while the parameter handler is given a working copy of the online dataset
 * instead of the dataset itself. An unknown id raises ArgumentException.
 */
using System;
using System.Globalization;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using ObserveUiMessageHandler = Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure.ObserveUiMessageHandler;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    internal class CmMessageHandlerFactory : IUiMessageHandlerFactory
    {
        /// <summary>
        /// Stored as a function rather than an instance. It is invoked each time an offline handler
        /// is created, so that handler receives whatever the getter returns at that moment.
        /// </summary>
        private readonly Func<IInstanceDataAsync> _instanceDataGetter;
        private readonly IDtmComponentAsync _dtmComponent;
        private readonly OfflineParameterModel _offlineDataset;
        private readonly ISyncServiceAsync _syncService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> _internalCommunication;
        private readonly IIdentificationDataService _identificationDataService;
        private readonly IResourceProvider _resourceProvider;
        private readonly IDeviceCommunicationAsync _deviceCommunication;
        private readonly OnlineParameterModel _onlineDataset;
        private readonly ICyclicUpdatesController _cyclicUpdatesController;
        /// <summary>
        /// One locking service instance is passed to both the parameter handler and the
        /// condition-monitoring reset handler, so both work with the same lock object.
        /// </summary>
        private readonly ILockingService<CanOpenTransactionRequest, CanOpenTransactionResponse> _lockingService;
        private readonly IBusMappings _busMappings;

        public CmMessageHandlerFactory(
            Func<IInstanceDataAsync> instanceDataGetter,
            IDtmComponentAsync dtmComponent,
            OfflineParameterModel offlineDataset,
            ISyncServiceAsync syncService,
            IEventAggregator eventAggregator,
            IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> internalCommunication,
            IIdentificationDataService identificationDataService,
            IResourceProvider resourceProvider,
            IDeviceCommunicationAsync deviceCommunication,
            OnlineParameterModel onlineDataset,
            ICyclicUpdatesController cyclicUpdatesController,
            ILockingService<CanOpenTransactionRequest, CanOpenTransactionResponse> lockingService,
            Func<IDeviceDataAsync> deviceDataGetter,
            IBusMappings busMappings)
        {
            _instanceDataGetter = instanceDataGetter;
            _dtmComponent = dtmComponent;
            _offlineDataset = offlineDataset;
            _syncService = syncService;
            _eventAggregator = eventAggregator;
            _internalCommunication = internalCommunication;
            _identificationDataService = identificationDataService;
            _resourceProvider = resourceProvider;
            _deviceCommunication = deviceCommunication;
            _onlineDataset = onlineDataset;
            _cyclicUpdatesController = cyclicUpdatesController;
            _lockingService = lockingService;
            _busMappings = busMappings;
        }

        public IUiMessageHandler CreateUiMessageHandler(int functionId, Guid invokeId)
        {
            // The lambda reads CommunicationState when a handler calls it rather than when the
            // handler is created, so the offline and parameter handlers see later connection
            // changes.
            Func<CommunicationState> getCommunicationState = () => _internalCommunication.CommunicationState;

            switch (functionId)
            {
                // The ObserveGroup function is served by SimulationUiMessageHandler, which
                // receives the invoke id along with the logger and function list taken from the
                // DTM component.
                case (int)UiFunctionId.ObserveGroup:
                    return new SimulationUiMessageHandler(
                        _dtmComponent,
                        _onlineDataset,
                        _deviceCommunication,
                        _identificationDataService,
                        _eventAggregator,
                        _internalCommunication,
                        _cyclicUpdatesController,
                        _busMappings,
                        _dtmComponent.Logger,
                        _dtmComponent.Functions,
                        invokeId);
                // This handler alone receives the offline dataset, the sync service, the instance
                // data and the component's dataset. It does not receive the invoke id.
                case (int)UiFunctionId.OfflineParameterization:
                    return new CmOfflineUiMessageHandler(
                        _dtmComponent,
                        _offlineDataset,
                        _eventAggregator,
                        _syncService,
                        getCommunicationState,
                        _instanceDataGetter(),
                        _identificationDataService,
                        _resourceProvider,
                        _dtmComponent.Dataset);
                // CreateWorkingCopy is called anew on each creation, while the other online
                // handlers receive the online dataset itself. The final argument is a factory that
                // builds a CmUiMapper for whatever resource provider and culture the handler
                // supplies.
                case (int)UiFunctionId.Parameter:
                    return new CommonOnlineUiMessageHandler<CanOpenTransactionRequest, CanOpenTransactionResponse>(
                        invokeId,
                        _dtmComponent.Functions,
                        _eventAggregator,
                        _identificationDataService,
                        _onlineDataset.CreateWorkingCopy(),
                        _dtmComponent.Logger,
                        _resourceProvider,
                        _internalCommunication,
                        _deviceCommunication,
                        getCommunicationState,
                        _dtmComponent.FrameApplication.FrameUi,
                        _lockingService,
                        _cyclicUpdatesController,
                        (IResourceProvider provider, CultureInfo info) => new CmUiMapper(provider, info));
                // Diagnosis gets the shared online dataset, cyclic updates and both communication
                // objects, and is one of three handlers given the invoke id.
                case (int)UiFunctionId.Diagnosis:
                    return new DiagnosisUiMessageHandler(
                        _dtmComponent,
                        _onlineDataset,
                        _eventAggregator,
                        _identificationDataService,
                        _internalCommunication,
                        _cyclicUpdatesController,
                        _deviceCommunication,
                        invokeId);
                case (int)UiFunctionId.Observe:
                    // Resolved through the using alias to the class in
                    // Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure, and created without
                    // an invoke id.
                    return new ObserveUiMessageHandler(
                        _dtmComponent,
                        _onlineDataset,
                        _cyclicUpdatesController,
                        _eventAggregator,
                        _identificationDataService,
                        _internalCommunication,
                        _deviceCommunication);
                // Receives only internal communication, the shared locking service and the logger;
                // no dataset, event aggregator or invoke id is passed.
                case (int)UiFunctionId.ResetConditionMonitoring:
                    return new ResetConditionMonitoringUiMessageHandler(
                        _internalCommunication,
                        _lockingService,
                        _dtmComponent.Logger);
                default:
                    // The message is fixed English text containing the numeric id, for example
                    // functionId 99 gives "Message handler for user interface function (id=99) is
                    // not implemented." The parameter name is attached for callers that inspect
                    // it.
                    throw new ArgumentException(string.Format("Message handler for user interface function (id={0}) is not implemented.", functionId), nameof(functionId));
            }
        }
    }
}
