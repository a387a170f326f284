/*
 * Connects a device model's UI to its message handlers. It adds the synchronization and comparison
 * message types to the base list of known types, and leaves the creation of a handler for each
 * function id to the injected factory. PublishSyncStateChanged matches the EventHandler signature,
 * so it can be subscribed to an event, and it forwards a SyncStateChangedMessage as a UI function
 * event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Cynorix.Dtm;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Messages;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public class UserInterfaceConnector : UserInterfaceConnectorBase
    {
        private readonly IMessageHandlerFactory _messageHandlerFactory;

        public UserInterfaceConnector(DeviceModelBase deviceModel, IMessageHandlerFactory messageHandlerFactory)
            : base(deviceModel)
        {
            _messageHandlerFactory = messageHandlerFactory;
        }

        public void PublishSyncStateChanged(object sender, EventArgs eventArgs)
        {
            DeviceModel.DtmComponent.Functions.SendUiFunctionEvent(new SyncStateChangedMessage());
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists",
            Justification = "Signature is fixed and only overridden.")]
        protected override List<Type> GetKnownMessageTypes()
        {
            // The base list is extended, not replaced, so every type the base already knows stays
            // registered.
            var types = base.GetKnownMessageTypes();
            types.Add(typeof(GetSyncStateRequest));
            types.Add(typeof(GetSyncStateResponse));
            types.Add(typeof(SyncStateChangedMessage));
            types.Add(typeof(SyncDtmAndDeviceDataRequest));
            types.Add(typeof(SyncDtmAndDeviceDataResponse));
            types.Add(typeof (ExtendedInitializeDtmUiResponse));
            types.Add(typeof(SyncDtmAndDeviceDataRequest));
            types.Add(typeof(SyncDtmAndDeviceDataResponse));
            types.Add(typeof(GetDeviceDataComparisonResultRequest));
            types.Add(typeof(GetDeviceDataComparisonResultResponse));
            return types;
        }

        protected override UiMessageHandlerBase CreateMessageHandler(int functionId)
        {
            // Whatever handler the factory returns for the function id is used unchanged.
            return _messageHandlerFactory.CreateMessageHandler(functionId);
        }
    }
}
