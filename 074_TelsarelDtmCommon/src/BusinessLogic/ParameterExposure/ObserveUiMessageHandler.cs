/*
 * Bridges UI requests for observed parameter data to device-side change notifications. A
 * RegisterCyclicUpdateRequestMessage that wraps a GetControlDataRequest is stored as the current
 * observation. The first such registration subscribes to the event aggregator and opens a
 * device-level cyclic update registration, whose handle is kept until Unregister. After that, each
 * device-sourced ParameterChanged event that touches observed ids pushes an
 * ObserveDataUpdateEventMessage with fresh control data for just those ids, and error state
 * changes are forwarded to the UI as they arrive. A direct GetControlDataRequest is answered once
 * from the page's working copy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Cynorix.Dtm;

using SydaRio.DtmManager.Parameter.Exceptions;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.ParameterExposure;

using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// This Class handles events from the Ui which require device communication that don't use a persistent OnlineRefresher.
    /// </summary>
    public class ObserveUiMessageHandler : OnlineUiMessageHandler
    {
        private readonly ICyclicUpdatesController _cyclicUpdatesController;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>The cyclic update registration we received last from the ui.</summary>
        private DtmRequestMessage _registeredCyclicUpdateRequestMessage;

        /// <summary>A handle of the cyclic update registration, used to unregister device level registration.</summary>
        private IDisposable _updateRegistrationHandle;

        public ObserveUiMessageHandler(DeviceModelBase deviceModel, IDeviceCommunication deviceCommunication, IIdentificationDataService identificationDataService, IEventAggregator eventAggregator, ISyncService syncService, ICyclicUpdatesController cyclicUpdatesController)
            : base(deviceModel, deviceCommunication, identificationDataService, eventAggregator)
        {
            this._eventAggregator = eventAggregator;
            this._cyclicUpdatesController = cyclicUpdatesController;
        }


        /// <summary>Stops all cyclic updates, unsubscribes events and disposes required resources.</summary>
        public override void Unregister()
        {
            this.UnregisterEventHandler();
            // The handle is null when no GetControlDataRequest was ever registered, and the
            // null-conditional then skips disposal.
            this._updateRegistrationHandle?.Dispose();

            base.Unregister();
        }

        protected override DtmResponseMessage ProcessRequest(
            DtmRequestMessage request,
            Fdt.ProgressCallback<Fdt.FdtList<DtmResponseMessage>> progressCallback)
        {
            if (request is RegisterCyclicUpdateRequestMessage)
            {
                // The wrapped request decides what happens. Only a GetControlDataRequest is
                // stored, and each new one replaces the previous observation, so the UI can change
                // its observed ids or page by registering again.
                var registerPortDiagnosisRefresherRequestMessage = (RegisterCyclicUpdateRequestMessage)request;
                if (registerPortDiagnosisRefresherRequestMessage.DtmRequestMessage is GetControlDataRequest)
                {
                    var getControlDataRequest =
                        (GetControlDataRequest)registerPortDiagnosisRefresherRequestMessage.DtmRequestMessage;
                    this._registeredCyclicUpdateRequestMessage = getControlDataRequest;

                    // Only the first registration subscribes the handlers and opens a device-level
                    // registration. Later registrations keep the existing handle, so handlers are
                    // not attached twice and the controller is not asked to register again.
                    if (this._updateRegistrationHandle == null)
                    {
                        this.RegisterEventHandler();

                        this._updateRegistrationHandle =
                            this._cyclicUpdatesController.RegisterForUpdates();
                    }
                }

                // Sends an immediate snapshot of every observed id, so the UI has values before
                // the first change event arrives. The request itself is answered with an empty
                // CyclicUpdateResponse.
                this.SendControlDataResponseUpdateToUi();
                return new CyclicUpdateResponse();
            }

            // All other request types go through the online handler's normal processing.
            return base.ProcessRequest(request, progressCallback);
        }

        protected override DtmResponseMessage HandleGetControlDataRequest(GetControlDataRequest getControlDataRequest)
        {
            // A request that arrives before initialization is answered with an ErrorResponse
            // rather than an exception.
            if (!this._operationMode.HasValue)
            {
                return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            // Working copies are looked up by page id. An unregistered page yields null and an
            // ErrorResponse that names the id.
            var parameterAccess = this.GetWorkingCopy(getControlDataRequest.PageId);
            if (parameterAccess == null)
            {
                return
                    new ErrorResponse(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "A page with id {0} has not been registered.",
                            getControlDataRequest.PageId));
            }

            var getControlDataResponse = new GetControlDataResponse { ParameterInfos = new Dictionary<string, ParameterUiInfo>() };
            // Each id is mapped separately, so one missing parameter only drops its own entry:
            // requesting A, B and C where B is unknown logs B and returns entries for A and C.
            // Only ParameterNotFoundException is caught here; a duplicate id in ParameterIds makes
            // Dictionary.Add throw an ArgumentException, which leaves this method.
            foreach (var parameterId in getControlDataRequest.ParameterIds)
            {
                try
                {
                    ParameterUiInfo controlData = new UiMapper(this.DeviceModel.ResourceProvider, this.CurrentUiCulture).GetControlData(
                        parameterAccess.ParameterAccess,
                        parameterId);
                    getControlDataResponse.ParameterInfos.Add(parameterId, controlData);
                }
                catch (ParameterNotFoundException ex)
                {
                    this.DeviceModel.DtmComponent.Logger.LogError(
                        this,
                        ex,
                        string.Format(
                            "Failed to get control data, can't find parameter \"{0}\" in OnlineDataset.",
                            parameterId));
                }
            }

            return getControlDataResponse;
        }

        private void UnregisterEventHandler()
        {
            this._eventAggregator.ParameterChanged -= this.HandleParameterChanged;
            this._eventAggregator.ErrorStateChanged -= this.HandleErrorStateChanged;
        }

        private void RegisterEventHandler()
        {
            // Subscribed only on the first registration in ProcessRequest and removed in
            // Unregister, so the handlers live exactly as long as the device registration.
            this._eventAggregator.ParameterChanged += this.HandleParameterChanged;
            this._eventAggregator.ErrorStateChanged += this.HandleErrorStateChanged;
        }

        private void HandleErrorStateChanged(object sender, ErrorConditionEventArgs e)
        {
            // Copies the error description and flag into a UI event message and sends it without
            // filtering.
            var evt = new ErrorConditionEventMessage();
            evt.ErrorDescription = e.ErrorDescription;
            evt.IsInErrorState = e.IsInErrorState;

            this.DeviceModel.DtmComponent.Functions.SendUiFunctionEvent(evt);
        }

        private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            // Only changes read from the device that carry a list of ids are relevant. The offline
            // handler's apply event has DataSource.Offline and a null list, so it is dropped here.
            if (e.DataSource != DataSource.Device || e.ChangedParameters == null)
            {
                return;
            }

            // Update control data after device parameter have been changed.
            if (this._registeredCyclicUpdateRequestMessage is GetControlDataRequest)
            {
                // Only the intersection is refreshed. With observed ids A, B and C and changed ids
                // B and D, the UI receives an update for B alone; nothing is sent when no observed
                // id changed.
                var cyclicUpdateRequestMessage = this._registeredCyclicUpdateRequestMessage as GetControlDataRequest;
                if (
                    e.ChangedParameters.Intersect(cyclicUpdateRequestMessage.ParameterIds)
                        .Any())
                {
                    this.SendControlDataResponseUpdateToUi(e.ChangedParameters.Intersect(cyclicUpdateRequestMessage.ParameterIds));
                }
            }
        }

        private void SendControlDataResponseUpdateToUi()
        {
            var evt = new ObserveDataUpdateEventMessage
                          {
                              ParameterInfos = new Dictionary<string, ParameterUiInfo>()
                          };

            // Sends the full set of observed ids and expects a GetControlDataRequest to have been
            // stored by ProcessRequest.
            var getControlDataRequest = this._registeredCyclicUpdateRequestMessage as GetControlDataRequest;
            foreach (var parameterId in getControlDataRequest.ParameterIds)
            {
                try
                {
                    // The working copy is looked up again for every id, so the values come from
                    // whatever copy is registered for the page at send time.
                    ParameterUiInfo controlData = new UiMapper(this.DeviceModel.ResourceProvider, this.CurrentUiCulture).GetControlData(
                        this.GetWorkingCopy(getControlDataRequest.PageId).ParameterAccess,
                        parameterId);
                    evt.ParameterInfos.Add(parameterId, controlData);
                }
                catch (ParameterNotFoundException ex)
                {
                    this.DeviceModel.DtmComponent.Logger.LogError(
                        this,
                        ex,
                        string.Format(
                            "Failed to get control data, can't find parameter \"{0}\" in OnlineDataset.",
                            parameterId));
                }
            }

            this.DeviceModel.DtmComponent.Functions.SendUiFunctionEvent(evt);
        }

        private void SendControlDataResponseUpdateToUi(IEnumerable<string> changedParameters)
        {
            var evt = new ObserveDataUpdateEventMessage
                          {
                              ParameterInfos = new Dictionary<string, ParameterUiInfo>()
                          };

            var getControlDataRequest = this._registeredCyclicUpdateRequestMessage as GetControlDataRequest;
            // Builds the same event as the full snapshot, but only for the given ids, which
            // HandleParameterChanged has already limited to observed ones. Unknown ids are logged
            // and left out.
            foreach (var parameterId in changedParameters)
            {
                try
                {
                    ParameterUiInfo controlData = new UiMapper(this.DeviceModel.ResourceProvider, this.CurrentUiCulture).GetControlData(
                        this.GetWorkingCopy(getControlDataRequest.PageId).ParameterAccess,
                        parameterId);
                    evt.ParameterInfos.Add(parameterId, controlData);
                }
                catch (ParameterNotFoundException ex)
                {
                    this.DeviceModel.DtmComponent.Logger.LogError(
                        this,
                        ex,
                        string.Format(
                            "Failed to get control data, can't find parameter \"{0}\" in OnlineDataset.",
                            parameterId));
                }
            }

            this.DeviceModel.DtmComponent.Functions.SendUiFunctionEvent(evt);
        }
    }
}
