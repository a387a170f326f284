/*
 * Handles UI messages for a simulated device model. The constructor subscribes to error-state
 * changes and registers for cyclic updates, and Unregister releases both before the base
 * unregisters. A device-specific function request is sent as a single private Modbus transaction
 * over a connection that is opened, used and closed within one blocking call; every other request
 * falls through to the base handler. Error-state changes are forwarded to the UI as event
 * messages.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using DeviceModelBase = Telsarel.Dtm.Common.BusinessLogic.DeviceModelBase;
using SydaRio.DtmManager.ParameterExposure;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using Telsarel.Dtm.Act20pPriveLor.Shared.Messages;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Message handler for user interface messages that considers the supplied parameter model part of a <see cref="SimulationDeviceModel">simulation device</see>.
    /// </summary>
    public class Act20pPriveLorSimulationUiMessageHandler : OnlineUiMessageHandlerBase
    {
        #region Fields

        private readonly ICyclicUpdatesController _cyclicUpdatesController;
        private readonly IEventAggregator _eventAggregator;
        private readonly IIdentificationDataService _identificationDataService;
        private readonly ISyncService _syncService;
        private IDeviceCommunication _deviceCommunication;
        /// <summary>
        /// Disposable returned by the cyclic-updates registration; disposing it in Unregister ends
        /// that registration.
        /// </summary>
        private IDisposable _updateRegistrationHandle;
        private DtmRequestMessage _registeredCyclicUpdateRequestMessage;
        private DeviceModelBase _deviceModel;

        #endregion

        #region Constructors

        public Act20pPriveLorSimulationUiMessageHandler(DeviceModelBase deviceModel, IDeviceCommunication deviceCommunication, IIdentificationDataService identificationDataService, 
            IEventAggregator eventAggregator, ISyncService syncService, ICyclicUpdatesController cyclicUpdatesController) 
            : base(deviceModel)
        {
            _deviceCommunication = deviceCommunication;
            _identificationDataService = identificationDataService;
            _eventAggregator = eventAggregator;
            _syncService = syncService;
            _cyclicUpdatesController = cyclicUpdatesController;
            _deviceModel = deviceModel;

            // Subscribed in the constructor, so error states reach the UI from creation until
            // Unregister removes the handler.
            RegisterEventHandler();
            _updateRegistrationHandle = _cyclicUpdatesController.RegisterForUpdates();
        }

        #endregion

        #region Overrides of OnlineUiMessageHandlerBase

        /// <summary>
        /// Base initialization runs first. The parameters named by the identification service are
        /// then read from the device before the identification data is built from the request's
        /// working copy, so that data can include the values just read.
        /// </summary>
        protected override DtmResponseMessage HandleInitializeDtmUiRequest(InitializeDtmUiRequest initializeDtmUiRequest)
        {
            base.HandleInitializeDtmUiRequest(initializeDtmUiRequest);

            // Read required parameters and cache them in parameter model
            var requiredParameters = _identificationDataService.RequiredParameters;

            try
            {
                // An exception from the device read is discarded, and the response is still built
                // from whatever the working copy holds.
                ReadParametersFromDevice(requiredParameters);
            }
            catch (Exception)
            {
            }


            //Determine content of identification area
            var identificationData = _identificationDataService.GetIdentificationData(GetWorkingCopy(initializeDtmUiRequest.InvokeId).ParameterAccess);

            // Returns the extended response carrying IdentificationData instead of the base
            // method's result.
            return new ExtendedInitializeDtmUiResponse()
            {
                IdentificationData = identificationData
            };
        }

        /// <summary>
        /// Reverses the constructor: the event subscription and the update registration are
        /// released before the base class unregisters.
        /// </summary>
        public override void Unregister()
        {
            UnregisterEventHandler();

            _updateRegistrationHandle.Dispose();

            base.Unregister();
        }

        #endregion

        private void UnregisterEventHandler()
        {
            _eventAggregator.ErrorStateChanged -= HandleErrorStateChanged;
        }

        private void RegisterEventHandler()
        {
            _eventAggregator.ErrorStateChanged += HandleErrorStateChanged;
        }

        /// <summary>
        /// Copies the description and the error flag into a UI event message and sends it through
        /// the component's functions.
        /// </summary>
        private void HandleErrorStateChanged(object sender, ErrorConditionEventArgs e)
        {
            var eventMessage = new ErrorConditionEventMessage();
            eventMessage.ErrorDescription = e.ErrorDescription;
            eventMessage.IsInErrorState = e.IsInErrorState;

            DeviceModel.DtmComponent.Functions.SendUiFunctionEvent(eventMessage);
        }

        #region Overrides of UiMessageHandlerBase

        protected override DtmResponseMessage ProcessRequest(DtmRequestMessage request,
            ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            // Only Act20pPriveLorSpecificFunctionRequest is intercepted; all other requests keep
            // the base handling.
            switch (request)
            {
                case Act20pPriveLorSpecificFunctionRequest act20PPriveLorSpecificFunctionRequest:
                    return HandleAct20pPriveLorSpecificFunctionRequest(act20PPriveLorSpecificFunctionRequest);
                default:
                    return base.ProcessRequest(request, progressCallback);
            }
        }

        /// <summary>
        /// Wraps the request's Data in one ModbusPrivateRequest and sends it synchronously. Each
        /// Begin call is passed straight to its End call, so the caller blocks through the
        /// connection, the transfer and the close. Success returns an empty specific-function
        /// response, and any exception becomes an ErrorResponse with its message.
        /// </summary>
        private DtmResponseMessage HandleAct20pPriveLorSpecificFunctionRequest(Act20pPriveLorSpecificFunctionRequest uiFunctionRequest)
        {
            var transactions = new FdtList<TransactionRequest>();
            var privateModbusRequest = new ModbusPrivateRequest(uiFunctionRequest.Data);
            transactions.Add(privateModbusRequest);
            // Guid.Empty marks that no connection has been obtained yet; the catch block uses it
            // to decide whether to close.
            var connectionHandle = Guid.Empty;
            try
            {
                connectionHandle =
                    _deviceModel.CommunicationProvider.EndGetConnection(
                        _deviceModel.CommunicationProvider.BeginGetConnection(null, null));

                var communicationRequest = _deviceModel.CommunicationProvider.BeginCommunicationRequest(transactions,
                    connectionHandle,
                    null, null, null);
                _deviceModel.CommunicationProvider.EndCommunicationRequest(communicationRequest);

                _deviceModel.CommunicationProvider.EndCloseConnection(
                    _deviceModel.CommunicationProvider.BeginCloseConnection(connectionHandle, null));

                return new Act20pPriveLorSpecificFunctionResponse();
            }
            catch (Exception e)
            {
                // If the failure came after the connection was opened, the connection is closed
                // here. A failure while connecting leaves the handle empty and skips this step.
                if (connectionHandle != Guid.Empty)
                {
                    _deviceModel.CommunicationProvider.EndCloseConnection(
                        _deviceModel.CommunicationProvider.BeginCloseConnection(connectionHandle, null));
                }

                // The exception's message is returned as an error response, so the UI receives a
                // response instead of the exception.
                return new ErrorResponse(e.Message);
            }
        }

        #endregion
    }
}
