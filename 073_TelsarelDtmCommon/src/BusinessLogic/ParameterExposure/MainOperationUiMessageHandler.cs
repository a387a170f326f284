/*
 * Serves one device UI session over a single working copy of the offline dataset, which is created
 * at construction and shared by every page. DoProcessMessages runs a batch of UI requests in
 * order, and ProcessRequest routes each one by type to a handler. Each handler's response, or the
 * message of its exception, goes into the result list. An InitializeDtmUiRequest has to come
 * first, because the _initialized flag gates the other handlers here. A GetSyncStateRequest stores
 * the sync state that a later apply uses to decide whether to write to the device, and Unregister
 * discards uncommitted edits and drops the working copy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using Fdt;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public class MainOperationUiMessageHandler : UiMessageHandlerBase
    {

        private readonly IIdentificationDataService _identificationDataService;

        /// <summary>
        /// Created from the offline dataset in the constructor and set to null only by Unregister;
        /// the get, set and apply handlers treat null as having no usable page.
        /// </summary>
        private IWorkingCopy _workingCopy;
        /// <summary>
        /// Set by the first InitializeDtmUiRequest and never reset.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Written only when a GetSyncStateRequest is handled, and holds default(SyncState) until
        /// then, so whether an apply also writes to the device depends on the latest sync query and
        /// not on the connection at apply time.
        /// </summary>
        private SyncState _syncState;

        public MainOperationUiMessageHandler(DeviceModelBase deviceModel, IIdentificationDataService identificationDataService)
            : base(deviceModel, DtmOperationExecutionType.Asynchronous)
        {
            _identificationDataService = identificationDataService;

            _workingCopy = deviceModel.OfflineDataset.CreateWorkingCopy();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Event Handling is done at the receiver of the operation result.")]
        public override void DoProcessMessages(
            ManualDtmOperation<IEnumerable<DtmResponseMessage>> dtmOperationContext, 
            DtmOperationCancellationToken cancellationToken, 
            IEnumerable<DtmRequestMessage> requestMessages, 
            ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            if (dtmOperationContext == null)
            {
                throw new ArgumentNullException("dtmOperationContext");
            }

            if (requestMessages == null)
            {
                throw new ArgumentNullException("requestMessages");
            }

            // One response is added per request, in request order, whether the request succeeded
            // or failed, so responses pair with requests by position.
            var responses = new List<DtmResponseMessage>();

            foreach (var request in requestMessages)
            {
                // Cancellation is checked before each request; the throw sits outside the try
                // below, so it ends the whole batch and sets no result instead of becoming an
                // ErrorResponse.
                if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                try
                {
                    var response = ProcessRequest(request, progressCallback);
                    responses.Add(response);
                }
                catch (Exception ex)
                {
                    // Any exception from a handler becomes an ErrorResponse that carries only its
                    // message, so one bad request does not stop the rest of the batch.
                    responses.Add(new ErrorResponse { ErrorDescription = ex.Message });
                }
            }

            // The cancel check and SetResult run under the device model's cancel lock, so other
            // code holding the same lock cannot come between them; if cancellation arrived after
            // the loop, the collected responses are dropped and no result is set.
            lock (DeviceModel.UiMessageCancelSyncObj)
            {
                if (!cancellationToken.IsCancellationRequested)
                {
                    dtmOperationContext.SetResult(responses);
                }
            }
        }

        public override void Unregister()
        {
            // Uncommitted edits are rolled back before the copy is dropped; after this the get,
            // set and apply handlers return the not-registered error.
            _workingCopy.UndoChanges();
            _workingCopy = null;
        }

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Following design of dtmManager.")]
        protected virtual DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            // Dispatch is by runtime type, and the first match wins; request types not listed here
            // go to the base HandleUnknownRequest.
            var getControlDataRequest = request as GetControlDataRequest;
            if (getControlDataRequest != null)
            {
                return HandleGetControlDataRequest(getControlDataRequest);
            }

            var setControlDataRequest = request as SetControlDataRequest;
            if (setControlDataRequest != null)
            {
                return HandleSetControlDataRequest(setControlDataRequest);
            }

            var applyChangesRequest = request as ApplyChangesRequest;
            if (applyChangesRequest != null)
            {
                return HandleApplyChangesRequest(applyChangesRequest);
            }

            var initializeDtmUiRequest = request as InitializeDtmUiRequest;
            if (initializeDtmUiRequest != null)
            {
                return HandleInitializeDtmUiRequest(initializeDtmUiRequest);
            }

            var getSummaryStateRequest = request as GetSummaryStateRequest;
            if (getSummaryStateRequest != null)
            {
                return HandleGetPageSummaryStateRequest(getSummaryStateRequest);
            }

            var registerPageRequest = request as RegisterPageRequest;
            if (registerPageRequest != null)
            {
                return HandleRegisterPageRequest(registerPageRequest);
            }

            var unregisterPageRequest = request as UnregisterPageRequest;
            if (unregisterPageRequest != null)
            {
                return HandleUnregisterPageRequest(unregisterPageRequest);
            }

            var getSyncRequest = request as GetSyncStateRequest;
            if (getSyncRequest != null)
            {
                return HandleGetSyncStateRequest();
            }

            return HandleUnknownRequest(request);
        }

        /// <summary>
        /// Pages are not tracked: registration only checks initialization and returns an empty
        /// response, since all pages share the one working copy.
        /// </summary>
        protected virtual DtmResponseMessage HandleRegisterPageRequest(RegisterPageRequest registerPageRequest)
        {
            if (!_initialized)
            {
                return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            var registerPageResponse = new RegisterPageResponse();
            return registerPageResponse;
        }

        protected virtual DtmResponseMessage HandleUnregisterPageRequest(UnregisterPageRequest unregisterPageRequest)
        {
            if (!_initialized)
            {
                return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            return new UnregisterPageResponse();
        }

        protected virtual DtmResponseMessage HandleSetControlDataRequest(SetControlDataRequest setControlDataRequest)
        {
            if (!_initialized)
            {
                return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            var workingCopy = _workingCopy;

            // The working copy is null only after Unregister, so this path answers requests that
            // arrive once the handler has been unregistered.
            if (workingCopy == null)
            {
                var error = string.Format(CultureInfo.InvariantCulture, "A page with id {0} has not been registered.", setControlDataRequest.PageId);
                return new ErrorResponse(error);
            }

            var id = setControlDataRequest.Id;

            var response = new SetControlDataResponse();
            response.Id = id;

            // The mapper converts the UI value using the resource provider and the current UI
            // culture; its exceptions reach DoProcessMessages and become an ErrorResponse.
            var mapper = new UiMapper(DeviceModel.ResourceProvider, CurrentUiCulture);

            mapper.ApplyParameterUiValue(workingCopy.ParameterAccess, id, setControlDataRequest.Value);

            return response;
        }

        protected virtual DtmResponseMessage HandleGetControlDataRequest(GetControlDataRequest getControlDataRequest)
        {
            if (!_initialized)
            {
                return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            var workingCopy = _workingCopy;

            if (workingCopy == null)
            {
                var error = string.Format(CultureInfo.InvariantCulture, "A page with id {0} has not been registered.", getControlDataRequest.PageId);
                return new ErrorResponse(error);
            }

            var response = new GetControlDataResponse { ParameterInfos = new Dictionary<string, ParameterUiInfo>() };

            // Dictionary.Add throws on a repeated id, so a request that lists the same id twice
            // fails as a whole with an ErrorResponse.
            foreach (var parameterId in getControlDataRequest.ParameterIds)
            {
                var mapper = new UiMapper(DeviceModel.ResourceProvider, CurrentUiCulture);

                var parameterUiInfo = mapper.GetControlData(workingCopy.ParameterAccess, parameterId);

                response.ParameterInfos.Add(parameterId, parameterUiInfo);
            }

            return response;
        }

        protected virtual DtmResponseMessage HandleApplyChangesRequest(ApplyChangesRequest applyChangesRequest)
        {
            if (!_initialized)
            {
                return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            var workingCopy = _workingCopy;

            if (workingCopy == null)
            {
                var error = string.Format(CultureInfo.InvariantCulture, "A page with id {0} has not been registered.", applyChangesRequest.PageId);
                return new ErrorResponse(error);
            }

            if (applyChangesRequest.Apply)
            {
                // Committing first moves the edits out of the working copy, so the transactional
                // save that follows can persist them.
                workingCopy.CommitChanges();
                DeviceModel.SaveOfflineDatasetWithTransaction();

                // This uses the state stored by the last GetSyncStateRequest, not a fresh check;
                // an apply made while that query reported anything else updates only the offline
                // dataset.
                if (_syncState == SyncState.ConnectedSynced)
                {
                    // Begin followed at once by End blocks until the write finishes, and the
                    // progress callback is empty; a write failure reaches DoProcessMessages after
                    // the commit and save have already happened.
                    var writeDataAsyncResult = DeviceModel.OnlineOperations.BeginWriteDataToDevice((info, state) => { }, null, null);
                    DeviceModel.OnlineOperations.EndWriteDataToDevice(writeDataAsyncResult);
                }
            }
            else
            {
                workingCopy.UndoChanges();
            }

            return new ApplyChangesResponse();
        }

        protected virtual DtmResponseMessage HandleInitializeDtmUiRequest(InitializeDtmUiRequest initializeDtmUiRequest)
        {
            // The flag is set before the identification data is read, so the handler counts as
            // initialized even if that read throws and the request returns an ErrorResponse.
            _initialized = true;
            var identificationData = _identificationDataService.GetIdentificationData(_workingCopy.ParameterAccess);

            return new ExtendedInitializeDtmUiResponse { IdentificationData = identificationData};
        }

        protected virtual DtmResponseMessage HandleGetPageSummaryStateRequest(GetSummaryStateRequest request)
        {
            if (!_initialized)
            {
                return new ErrorResponse("The handler has not been initialized by sending a GetSummaryStateRequestMessage.");
            }

            var response = new GetSummaryStateResponse();
            var currentWorkingCopy = _workingCopy;
            // The summary is the largest state value among the requested parameters, starting at
            // Normal. For example, if one parameter reports a state above Normal and the rest
            // report Normal, that higher state is returned; an empty id list returns Normal.
            var parameterState = ParameterState.Normal;
            foreach (var parameterId in request.ParameterIds)
            {
                // Ids that do not resolve to an OfflineParameter are skipped and do not affect the
                // summary.
                if (currentWorkingCopy.ParameterAccess.GetParameter(parameterId) is SydaRio.DtmManager.Parameter.Types.Offline.OfflineParameter parameter)
                {
                    var tmpState = parameter.GetState();
                    if (tmpState > parameterState)
                    {
                        parameterState = tmpState;
                    }
                }
            }
            response.SummaryState = parameterState;

            return response;
        }

        private DtmResponseMessage HandleGetSyncStateRequest()
        {
            if (!_initialized)
            {
                return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            // The state is stored as well as returned, so each sync query decides whether the next
            // apply writes to the device.
            _syncState = this.DetermineCurrentSyncState();

            return new GetSyncStateResponse(_syncState);
        }

        /// <summary>
        /// If the DTM is offline this returns Disconnected without comparing; otherwise it compares
        /// device data synchronously, and any difference gives ConnectedNotSynced.
        /// </summary>
        private SyncState DetermineCurrentSyncState()
        {
            if (!DeviceModel.CommunicationProvider.IsDtmOnline())
            {
                return SyncState.Disconnected;
            }

            IAsyncResult compareDevAsyncResult = DeviceModel.Comparison.BeginDeviceDataCompare(null, null, null);

            var deviceCompareResult = DeviceModel.Comparison.EndDeviceDataCompare(compareDevAsyncResult);

            if (!deviceCompareResult.IsDifferent)
            {
                return SyncState.ConnectedSynced;
            }

            return SyncState.ConnectedNotSynced;
        }
    }
}
