/*
 * Creates a new UI message handler for a numeric UI function id and gives it the device model and
 * services passed to the factory. Ids 10 and 99 both produce an online handler, and any id without
 * a case throws an ArgumentException that names functionId.
 */
using System;
using System.Globalization;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.Services.IdentificationData;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public class MessageHandlerFactoryBase : IMessageHandlerFactory
    {
        private readonly DeviceModelBase _deviceModel;
        private readonly IDeviceCommunication _deviceCommunication;
        private readonly IIdentificationDataService _identificationDataService;

        public MessageHandlerFactoryBase(DeviceModelBase deviceModel, IDeviceCommunication deviceCommunication, IIdentificationDataService identificationDataService)
        {
            _deviceModel = deviceModel;
            _deviceCommunication = deviceCommunication;
            _identificationDataService = identificationDataService;
        }

        protected DeviceModelBase DeviceModel => _deviceModel;

        protected IDeviceCommunication DeviceCommunication => _deviceCommunication;

        protected IIdentificationDataService IdentificationDataService => _identificationDataService;

        /// <summary>
        /// Because the method is virtual, a derived factory can serve other ids and defer to this
        /// switch for the rest. Every call builds a fresh handler, so handlers share only the
        /// device model and services.
        /// </summary>
        public virtual UiMessageHandlerBase CreateMessageHandler(int functionId)
        {
            switch (functionId)
            {
                case 8:
                    return new OfflineUiMessageHandler(DeviceModel, IdentificationDataService);
                case 10:
                case 99:
                    return new OnlineUiMessageHandler(DeviceModel, DeviceCommunication, IdentificationDataService);
                case 13:
                    return new MainOperationUiMessageHandler(DeviceModel, IdentificationDataService);
                case 14:
                    return new CompareUiMessageHandler(DeviceModel, DeviceCommunication);
                default:
                    throw new ArgumentException(
                        string.Format(CultureInfo.InvariantCulture, "Message handler for user interface function (id={0}) is not implemented.", functionId), "functionId");
            }
        }
    }
}
