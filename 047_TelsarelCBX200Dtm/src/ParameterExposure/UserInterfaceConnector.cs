/*
 * Routes user interface messages for this DTM by adding the CBX-specific message types to the base
 * connector's list and by creating a message handler for each supported UI function. Only the
 * Configuration and ArrangeDtms functions have handlers, and each handler receives this DTM's
 * DeviceModel.
 */
namespace Telsarel.CBX200.Dtm.ParameterExposure
{
    using SydaRio.DtmManager.ParameterExposure;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Telsarel.CBX200.Dtm.Shared.Messages;

    /// <summary>
    /// Implements a connector handling messages from all user interface modules.
    /// </summary>
    internal class UserInterfaceConnector : UserInterfaceConnectorBase
    {
        public UserInterfaceConnector(DeviceModel deviceModel)
            : base(deviceModel)
        {
        }


        /// <summary>
        /// Starts from the base list and appends the CBX message types: request/response pairs for
        /// COM ports, communication state, child DTMs and sort order, plus the change
        /// notifications, which have no paired type.
        /// </summary>
        protected override List<Type> GetKnownMessageTypes()
        {
            var knownTypes = base.GetKnownMessageTypes();

            knownTypes.Add(typeof(GetAvailableComPortsRequest));
            knownTypes.Add(typeof(GetAvailableComPortsResponse));

            knownTypes.Add(typeof(GetDtmCommunicationStateRequest));
            knownTypes.Add(typeof(GetDtmCommunicationStateResponse));
            
            knownTypes.Add(typeof(SetActiveComPortRequest));
            knownTypes.Add(typeof(SetActiveComPortResponse));

            knownTypes.Add(typeof(CbxComPortAvailabilityChanged));
            knownTypes.Add(typeof(SelectedComPortChanged));
            
            knownTypes.Add(typeof(GetAvailableChildDtms));
            knownTypes.Add(typeof(GetAvailableChildDtmResponse));
            
            knownTypes.Add(typeof(DtmSortOrderRequest));
            knownTypes.Add(typeof(DtmSortOrderResponse));
            knownTypes.Add(typeof(ChildListChanged));

            return knownTypes;
        }


        /// <summary>
        /// The base DeviceModel is cast to this DTM's DeviceModel for each handler. Any other
        /// function id throws, and the id is included in the message text.
        /// </summary>
        protected override UiMessageHandlerBase CreateMessageHandler(int functionId)
        {
            switch ((UiFunction)functionId)
            {
                case UiFunction.Configuration:
                    return new ConfigurationUiMessageHandler((DeviceModel)DeviceModel);
                case UiFunction.ArrangeDtms:
                    return new ArrangeUiMessageHandler((DeviceModel)DeviceModel);
                default:
                    throw new ApplicationException(string.Format(
                        CultureInfo.InvariantCulture,
                        "Message handler for user interface function (id={0}) is not implemented.",
                        functionId));
            }
        }
    }
}
