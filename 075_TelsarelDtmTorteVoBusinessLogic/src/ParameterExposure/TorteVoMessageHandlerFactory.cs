/*
 * Maps a menu function id to the message handler that serves it, creating a new handler on each
 * call. TorteVo's own menu items get TorteVo handlers, and any other id falls through to the base
 * factory. The sync service and the cyclic updates controller are kept in fields for the handlers
 * created here.
 */
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.TorteVo.Shared.Definitions;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// The message handlers of TorteVo's user interface functions: calibration and simulation send
    /// the device's own function requests, the reset restores the factory calibration, observe
    /// polls the online values; the parameter and compare functions are the common ones.
    /// </summary>
    public class TorteVoMessageHandlerFactory : MessageHandlerFactoryBase
    {
        private readonly ISyncService _syncService;
        private readonly ICyclicUpdatesController _cyclicUpdatesController;

        public TorteVoMessageHandlerFactory(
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
            switch ((MenuItemIds)functionId)
            {
                // Calibration and simulation share one handler type, which pauses the cyclic
                // updates controller it is given once its page sends a request.
                case MenuItemIds.Calibration:
                case MenuItemIds.Simulation:
                    return new TorteVoSpecificFunctionUiMessageHandler(DeviceModel, _cyclicUpdatesController);
                // The reset handler needs only the device model, since it opens its own
                // connection.
                case MenuItemIds.ResetFactoryCalibration:
                    return new ResetFactoryDefaultsUiMessageHandler(DeviceModel);
                case MenuItemIds.Observe:
                    // Observe gets the full set of services, including the same cyclic updates
                    // controller that the calibration and simulation handlers receive.
                    return new ObserveUiMessageHandler(DeviceModel, DeviceCommunication, IdentificationDataService, EventAggregator, _syncService, _cyclicUpdatesController);
                default:
                    return base.CreateMessageHandler(functionId);
            }
        }
    }
}
