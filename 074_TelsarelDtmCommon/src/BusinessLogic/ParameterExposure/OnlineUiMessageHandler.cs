/*
 * Handles UI messages that need the device and routes all reads and writes through
 * IDeviceCommunication. Applying a page's changes collects the ids of its dirty parameters and
 * hands them to device communication. It then raises a Device-sourced ParameterChanged event with
 * those ids, which the observe handler uses to refresh observed values. Rejecting the changes
 * undoes them on the working copy. Initialization first tries to read the identification
 * parameters from the device and then builds identification data from the working copy.
 */
using Cynorix.Dtm;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.ParameterExposure;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// This Class handles events from the Ui which requires device communication.
    /// </summary>
    public class OnlineUiMessageHandler : OnlineUiMessageHandlerBase
    {
        private readonly IDeviceCommunication _deviceCommunication;
        private readonly DeviceModelBase _deviceModel;
        private readonly IEventAggregator _eventAggregator;
        private readonly IIdentificationDataService _identificationDataService;

        public OnlineUiMessageHandler(
            DeviceModelBase deviceModel,
            IDeviceCommunication deviceCommunication,
            IIdentificationDataService identificationDataService,
            IEventAggregator eventAggregator)
            : base(deviceModel)
        {
            this._deviceCommunication = deviceCommunication;
            this._identificationDataService = identificationDataService;
            this._eventAggregator = eventAggregator;
            this._deviceModel = deviceModel;
        }

        protected override DtmResponseMessage HandleApplyChangesRequest(ApplyChangesRequest applyChangesRequest)
        {
            var deviceParameterSet = this.GetWorkingCopy(applyChangesRequest.PageId);

            if (applyChangesRequest.Apply)
            {
                // ToList evaluates the dirty filter once, so the device call and the change event
                // get the same ids even if the device call changes the dirty flags. For example,
                // if only P1 and P3 were edited, both calls receive [P1, P3].
                var changedParameters = deviceParameterSet
                    .ParameterAccess
                    .AllParameters
                    .Where(parameter => parameter.IsDirty)
                    .Select(parameter => parameter.Id)
                    .ToList();

                this._deviceCommunication.HandleChangedParameters(
                    changedParameters,
                    deviceParameterSet,
                    this.T("ApplyParameterChanges"));

                // Raised only after HandleChangedParameters returns; if that call throws, no event
                // is raised.
                this._eventAggregator.OnParameterChanged(
                    changedParameters,
                    DataSource.Device,
                    false,
                    true,
                    false);
            }
            else
            {
                // Discards the page's pending edits without any device call or event.
                deviceParameterSet.UndoChanges();
            }

            // The same empty response is returned whether the changes were applied or discarded.
            return new ApplyChangesResponse();
        }

        protected override DtmResponseMessage HandleInitializeDtmUiRequest(InitializeDtmUiRequest initializeDtmUiRequest)
        {
            base.HandleInitializeDtmUiRequest(initializeDtmUiRequest);

            var requiredParameters = this._identificationDataService.RequiredParameters;
            try
            {
                // Any exception from the read is discarded, so initialization still returns
                // identification data built from whatever values the working copy holds.
                this.ReadParametersFromDevice(requiredParameters);
            }
            catch (Exception)
            {
            }
            

            var identificationData =
                this._identificationDataService.GetIdentificationData(
                    this.GetWorkingCopy(initializeDtmUiRequest.InvokeId).ParameterAccess);

            return new ExtendedInitializeDtmUiResponse { IdentificationData = identificationData };
        }


        protected override void ReadParametersFromDevice(IEnumerable<string> parameterIds)
        {
            // Reads requested by the base class go straight to device communication.
            this._deviceCommunication.ReadParametersFromDevice(parameterIds);
        }

        protected override void WriteParametersToDevice(IList<ParameterDescription> parameterDescriptions, ResourceToken description)
        {
            // Write exceptions are passed on, so callers learn that a write failed.
            this._deviceCommunication.WriteParametersToDevice(parameterDescriptions, description);
        }
    }
}
