/*
 * Picks the message handler for a UI function id and builds it with just the services that handler
 * needs, taken from a fixed set given to the constructor. Instance data, network data and the
 * communication controller are held as getter delegates. Those getters run only when a handler for
 * the matching id is created, so the handler gets the values current at that moment. Ids with no
 * case of their own go to a DefaultMessageHandlerFactory built in the constructor. Each call
 * creates a new handler, and nothing is cached between calls.
 */
namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    using System;
    using Cynorix.Communication.Modbus;
    using Cynorix.Dtm.Network;
    using Telsarel.Dtm.Common.BusinessLogic;
    using Telsarel.Dtm.Common.BusinessLogic.Communication;
    using Telsarel.Dtm.Common.BusinessLogic.Model;
    using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
    using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Parameter.Model;
    using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
    using Act20cGwt1.BusinessLogic.ParameterExposure;
    using Act20cGwt1.Shared.Definitions;
    using static Fdt.UserInfo;

    /// <summary>
    /// Serves as the factory behind IUiMessageHandlerFactory, so the caller only supplies an id and
    /// an invoke id and never sees which concrete handler type is made.
    /// </summary>
    internal class GwtMessageHandlerFactory : IUiMessageHandlerFactory
    {
        /// <summary>
        /// Delegates rather than values, so the data read is whatever exists when
        /// CreateUiMessageHandler runs, not what existed at construction.
        /// </summary>
        private readonly Func<IInstanceDataAsync> _instanceDataGetter;
        private readonly Func<INetworkData> _networkDataGetter;
        private readonly IUiMessageHandlerFactory _defaultFactory;
        private readonly IDtmComponentAsync _dtmComponent;
        private readonly OfflineParameterModel _offlineDataset;
        private readonly ISyncServiceAsync _syncService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IInternalModbusCommunication _internalCommunication;
        private readonly IIdentificationDataService _identificationDataService;
        private readonly IResourceProvider _resourceProvider;
        private readonly IDeviceCommunicationAsync _deviceCommunication;
        private readonly OnlineParameterModel _onlineDataset;
        private readonly ICyclicUpdatesController _cyclicUpdatesController;
        /// <summary>
        /// Fixed for the factory's lifetime, and passed only to the diagnosis handler.
        /// </summary>
        private readonly UserLevel _userLevel;
        private readonly ILockingService<ModbusTransactionRequest, ModbusTransactionResponse> _lockingService;
        private readonly Func<IDeviceDataAsync> _deviceDataGetter;
        private readonly Func<GwtCommunicationControllerAsync> _communicationControllerGetter;

        public GwtMessageHandlerFactory(
            Func<IInstanceDataAsync> instanceDataGetter,
            IDtmComponentAsync dtmComponent,
            OfflineParameterModel offlineDataset,
            ISyncServiceAsync syncService,
            IEventAggregator eventAggregator,
            IInternalModbusCommunication internalCommunication,
            IIdentificationDataService identificationDataService,
            IResourceProvider resourceProvider,
            IDeviceCommunicationAsync deviceCommunication,
            OnlineParameterModel onlineDataset,
            Func<INetworkData> networkDataGetter,
            ICyclicUpdatesController cyclicUpdatesController,
            UserLevel userLevel,
            ILockingService<ModbusTransactionRequest,
            ModbusTransactionResponse> lockingService,
            Func<IDeviceDataAsync> deviceDataGetter,
            Func<GwtCommunicationControllerAsync> communicationControllerGetter)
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
            _networkDataGetter = networkDataGetter;
            _cyclicUpdatesController = cyclicUpdatesController;
            _userLevel = userLevel;
            _lockingService = lockingService;
            _deviceDataGetter = deviceDataGetter;
            _communicationControllerGetter = communicationControllerGetter;
            // Created here rather than injected, and used only for ids that no case below matches.
            _defaultFactory = new DefaultMessageHandlerFactory();
        }

        public IUiMessageHandler CreateUiMessageHandler(int functionId, Guid invokeId)
        {
            // The cast and property read happen each time a handler calls this lambda, so handlers
            // see the live state rather than a copy from creation time. If the injected object
            // does not implement this generic interface, the cast throws only at that moment.
            Func<CommunicationState> communicationStateGetter =
                () => ((IInternalCommunicationAsync<ModbusTransactionRequest, ModbusTransactionResponse>)_internalCommunication).CommunicationState;

            switch (functionId)
            {
                // The instance data getter is called here, so the offline handler receives the
                // instance data present when it is created.
                case 8:
                    return new GwtOfflineUiMessageHandler(
                        _dtmComponent,
                        _offlineDataset,
                        _eventAggregator,
                        _syncService,
                        communicationStateGetter,
                        _instanceDataGetter(),
                        _identificationDataService,
                        _resourceProvider,
                        _dtmComponent.Dataset);

                // Unlike the other handlers, which get the shared online model, this one gets a
                // working copy made from it on each call.
                case 10:
                    return new CommonOnlineUiMessageHandler<ModbusTransactionRequest, ModbusTransactionResponse>(
                        invokeId,
                        _dtmComponent.Functions,
                        _eventAggregator,
                        _identificationDataService,
                        _onlineDataset.CreateWorkingCopy(),
                        _dtmComponent.Logger,
                        _resourceProvider,
                        _internalCommunication,
                        _deviceCommunication,
                        communicationStateGetter,
                        _dtmComponent.FrameApplication.FrameUi,
                        _lockingService,
                        _cyclicUpdatesController);

                // Case labels must be distinct compile-time constants, so if a DefinedConstants id
                // ever equals 4, 8 or 10 this switch stops compiling.
                case DefinedConstants.UpdateStationConfigurationDialogFunctionId:
                    return new UpdateStationConfigMessageHandler(
                        _deviceCommunication,
                        _internalCommunication,
                        _eventAggregator,
                        _onlineDataset,
                        _dtmComponent.FrameApplication.FrameUi,
                        invokeId);

                // Gets the locking service, as the online handler does, but not the online
                // dataset.
                case DefinedConstants.RestoreFactoryDefaultsDialogFunctionId:
                    return new RestoreFactoryDefaultsMessageHandler(
                        _deviceCommunication,
                        _eventAggregator,
                        _lockingService,
                        _internalCommunication);

                // Receives the user level and the shared online model rather than a working copy.
                case 4:
                    return new DiagnosisUiMessageHandler(
                        _deviceCommunication,
                        _cyclicUpdatesController,
                        _eventAggregator,
                        _identificationDataService,
                        _internalCommunication,
                        _userLevel,
                        _dtmComponent,
                        _onlineDataset,
                        invokeId);

                case DefinedConstants.FirmwareUpdateFunctionId:
                    // Reads the network data at call time and takes only the first active
                    // protocol. If there are no active protocols, the indexing throws before any
                    // handler is built.
                    var protocolId = _networkDataGetter().ActiveProtocols[0].ProtocolId;
                    // The communication controller getter is also called now, so the handler holds
                    // the controller current at creation.
                    return new FirmwareUpdateUiMessageHandler(
                        _dtmComponent,
                        _deviceCommunication,
                        _internalCommunication,
                        protocolId,
                        _onlineDataset, _communicationControllerGetter());

                // Needs only the internal communication and the logger.
                case DefinedConstants.LocalizeDeviceFunctionId:
                    return new LocalizeDeviceUiMessageHandler(
                        _internalCommunication,
                        _dtmComponent.Logger);

                // The invoke id is passed through unchanged, so the default factory decides what
                // an unknown id produces.
                default:
                    return _defaultFactory.CreateUiMessageHandler(functionId, invokeId);
            }
        }
    }
}
