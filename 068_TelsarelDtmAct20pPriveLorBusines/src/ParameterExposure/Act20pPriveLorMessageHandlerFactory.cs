/*
 * Maps the DTM's user interface function ids to new business-logic message handlers. Each call
 * builds a fresh handler from the device model, communication, identification and event services
 * held by the base factory. The sync service and cyclic-updates controller are kept here as well,
 * for the handlers that need them. Ids not listed fall through to the common factory.
 */
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using DeviceModelBase = Telsarel.Dtm.Common.BusinessLogic.DeviceModelBase;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Creates the business-logic handler for each of the DTM's user interface functions
    /// (<see cref="StandardFunctions"/>); other ids go to the common factory.
    /// </summary>
    public class Act20pPriveLorMessageHandlerFactory : MessageHandlerFactoryBase
    {
        /// <summary>
        /// Also passed to the base constructor; this copy is read by the offline, simulation and
        /// observation handlers.
        /// </summary>
        private readonly ISyncService _syncService;
        /// <summary>
        /// Only this factory holds it; it goes to the simulation, calibration and observation
        /// handlers, which drive cyclic polling.
        /// </summary>
        private readonly ICyclicUpdatesController _cyclicUpdatesController;

        public Act20pPriveLorMessageHandlerFactory(
            DeviceModelBase deviceModel,
            IDeviceCommunication deviceCommunication,
            IIdentificationDataService identificationDataService,
            IEventAggregator eventAggregator,
            ISyncService syncService,
            ICyclicUpdatesController cyclicUpdatesController)
            : base(deviceModel, deviceCommunication, identificationDataService, eventAggregator, syncService)
        {
            _syncService = syncService;
            _cyclicUpdatesController = cyclicUpdatesController;
        }

        public override UiMessageHandlerBase CreateMessageHandler(int functionId)
        {
            switch (functionId)
            {
                // Offline parameterization gets no device communication, only the model and sync
                // service.
                case StandardFunctions.Configuration:
                    return new OfflineUiMessageHandler(DeviceModel, IdentificationDataService, EventAggregator, _syncService);
                case StandardFunctions.OnlineParameterization:
                    return new OnlineUiMessageHandler(DeviceModel, DeviceCommunication, IdentificationDataService, EventAggregator);
                // For example, id 7 yields a simulation handler wired to both the sync service and
                // the cyclic-updates controller.
                case StandardFunctions.Simulation:
                    return new Act20pPriveLorSimulationUiMessageHandler(DeviceModel, DeviceCommunication, IdentificationDataService, EventAggregator, _syncService, _cyclicUpdatesController);
                case StandardFunctions.CalibrationForAdvancedUsers:
                    return new Act20pPriveLorCalibrationUiMessageHandler(DeviceModel, DeviceCommunication, IdentificationDataService, _cyclicUpdatesController);
                case StandardFunctions.ProcessObservation:
                    return new ObserveUiMessageHandler(DeviceModel, DeviceCommunication, IdentificationDataService, EventAggregator, _syncService, _cyclicUpdatesController);
                // The compare handler needs only the device model.
                case StandardFunctions.CompareOnline:
                    return new CompareUiMessageHandler(DeviceModel);
                // Any other id, such as one of the common functions, is resolved by the base
                // factory.
                default:
                    return base.CreateMessageHandler(functionId);
            }
        }
    }
}
