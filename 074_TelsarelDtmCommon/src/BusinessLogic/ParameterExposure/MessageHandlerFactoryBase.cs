/*
 * Builds the UI message handler that matches a numeric UI function id, giving each handler the
 * shared device model and the services it needs. Sync from device to PC gets the offline handler.
 * Sync from PC to device and device identification get the online handler, and compare gets the
 * compare handler. The constructor only stores its dependencies. Each call creates a new handler,
 * and the method is virtual so derived factories can add ids.
 */
using System;
using System.Globalization;
using ExtendedInstanceData;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.ParameterExposure;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public class MessageHandlerFactoryBase : IMessageHandlerFactory
    {
        private readonly IDeviceCommunication _deviceCommunication;
        private readonly DeviceModelBase _deviceModel;
        private readonly IIdentificationDataService _identificationDataService;
        /// <summary>
        /// Passed only to the offline handler; the other handlers do not receive it.
        /// </summary>
        private readonly ISyncService _syncService;

        public MessageHandlerFactoryBase(
            DeviceModelBase deviceModel,
            IDeviceCommunication deviceCommunication,
            IIdentificationDataService identificationDataService,
            IEventAggregator eventAggregator,
            ISyncService syncService)
        {
            EventAggregator = eventAggregator;
            _deviceModel = deviceModel;
            _deviceCommunication = deviceCommunication;
            _identificationDataService = identificationDataService;
            _syncService = syncService;
        }

        protected IDeviceCommunication DeviceCommunication
        {
            get { return _deviceCommunication; }
        }

        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        protected IEventAggregator EventAggregator { get; private set; }

        protected IIdentificationDataService IdentificationDataService
        {
            get { return _identificationDataService; }
        }

        /// <summary>
        /// Ids are checked in order and the first match wins. Each call returns a new instance, so
        /// handlers are never shared between calls.
        /// </summary>
        public virtual UiMessageHandlerBase CreateMessageHandler(int functionId)
        {
            if (functionId == (int)UIFunctions.FUNCTION_UI_SYNC_DEV_2_PC)
            {
                return new OfflineUiMessageHandler(DeviceModel, IdentificationDataService, EventAggregator, _syncService);
            }

            // CustomUiFunctions.DeviceIdentification is already an int, so unlike the UIFunctions
            // members it needs no cast.
            if (functionId == (int)UIFunctions.FUNCTION_UI_SYNC_PC_2_DEV || functionId == CustomUiFunctions.DeviceIdentification)
            {
                return new OnlineUiMessageHandler(DeviceModel, DeviceCommunication, IdentificationDataService, EventAggregator);
            }

            if (functionId == (int)UIFunctions.FUNCTION_UI_COMPARE)
            {
                // The compare handler receives only the device model, not the communication or
                // event services.
                return new CompareUiMessageHandler(DeviceModel);
            }
            // Any other id throws an ArgumentException that names functionId. The message is
            // formatted with the invariant culture so the id appears the same on every system.
            throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Message handler for user interface function (id={0}) is not implemented.", functionId), "functionId");
        }
    }
}
