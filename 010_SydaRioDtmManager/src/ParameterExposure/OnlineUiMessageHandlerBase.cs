/*
 * Handles UI request messages for an online device by sending each request to a handler that works
 * on per-page working copies of the online dataset, then hands the collected responses to the
 * operation context. A dataset-wide working copy is stored under Guid.Empty at construction and
 * serves as the fallback for pages that have no copy of their own. The page, control-data, apply,
 * summary and upload handlers return an error response until an InitializeDtmUiRequest has set the
 * operation mode and UI culture. Changed values are committed to their working copy and then
 * written to the device by a synchronous communication job. In direct mode this happens on each
 * set request; otherwise it happens on an apply request. Device reads use a separate working copy
 * whose value source is the physical device.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Parameter.Exceptions;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Online;
using ParameterDescription = Fdt.Frame.AuditTrail.ParameterDescription;

namespace SydaRio.DtmManager.ParameterExposure
{
    public class OnlineUiMessageHandlerBase : UiMessageHandlerBase
    {
        /// <summary>
        /// Maps a page id to the working copy that page edits. The Guid.Empty entry is the
        /// dataset-wide copy added by the constructor. Unregister undoes every copy and empties the
        /// map, and the constructor's copy is not recreated afterwards.
        /// </summary>
        private readonly Dictionary<Guid, IWorkingCopy> _workingCopies;
        /// <summary>
        /// Stays null until an InitializeDtmUiRequest arrives. The handlers test this field for
        /// HasValue rather than reading the defaulted property below.
        /// </summary>
        protected OperationMode? _operationMode;

        protected OperationMode OperationMode
        {
            get
            {
                // Falls back to BlockMode while no mode has been set.
                return _operationMode ?? (OperationMode.BlockMode);
            }
        }

        public OnlineUiMessageHandlerBase(DeviceModelBase deviceModel)
            : base(deviceModel, DtmOperationExecutionType.Synchronous)
        {
            _workingCopies = new Dictionary<Guid, IWorkingCopy>();
            // The copy is created with ValueSource.UserInterface and stored under Guid.Empty, so
            // GetWorkingCopy returns it for any page id that has no copy of its own.
            var workingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy(ValueSource.UserInterface);
            _workingCopies.Add(Guid.Empty, workingCopy);
        }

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

            var responseMessages = new List<DtmResponseMessage>();

            // Process request messages.
            foreach (DtmRequestMessage request in requestMessages)
            {
                // Cancellation is checked before each request, so the request being processed
                // still completes. ThrowIfCancellationRequested then throws, and no result is set
                // for the responses gathered so far.
                if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // A failing request is logged and becomes an ErrorResponse carrying the exception
                // message, and the remaining requests are still processed. Handler exceptions that
                // are not caught further down, such as a duplicate key or an invalid culture name,
                // end up here.
                try
                {
                    DtmResponseMessage response = ProcessRequest(request, progressCallback);
                    responseMessages.Add(response);
                }
                catch (Exception e)
                {
                    DeviceModel.DtmComponent.Logger.LogError(
                        this,
                        e,
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "An exception occured will processing {0} UI message.",
                            request.GetType().AssemblyQualifiedName));
                    responseMessages.Add(new ErrorResponse { ErrorDescription = e.Message });
                }
            }

            // Stash responses into operation context unless cancelled.
            lock (DeviceModel.UiMessageCancelSyncObj)
            {
                // The cancellation check and SetResult run under the device model's cancel lock.
                // Any cancellation that takes the same lock therefore cannot fall between the
                // check and the store.
                if (!cancellationToken.IsCancellationRequested)
                {
                    dtmOperationContext.SetResult(responseMessages);
                }
            }
        }

        /// <summary>
        /// Pending edits in every working copy are discarded, including the Guid.Empty copy. Once
        /// the map is cleared, GetWorkingCopy returns null for pages that are not registered again.
        /// </summary>
        public override void Unregister()
        {
            foreach (IWorkingCopy workingCopy in _workingCopies.Values)
            {
                workingCopy.UndoChanges();
            }

            _workingCopies.Clear();
        }

        /// <summary>
        /// Checks the runtime type against each request type in turn, and the first match wins.
        /// Only the upload request receives the progress callback. Requests matching none of the
        /// types go to HandleUnknownRequest.
        /// </summary>
        protected virtual DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            if (request is GetControlDataRequest)
            {
                var controlDataRequest = (GetControlDataRequest)request;
                return this.HandleGetControlDataRequest(controlDataRequest);
            }

            if (request is SetControlDataRequest)
            {
                var setControlDataRequest = (SetControlDataRequest)request;
                return this.HandleSetControlDataRequest(setControlDataRequest);
            }

            if (request is ApplyChangesRequest)
            {
                var applyChangesRequest = (ApplyChangesRequest)request;
                return this.HandleApplyChangesRequest(applyChangesRequest);
            }

            if (request is InitializeDtmUiRequest)
            {
                var initializeUiRequest = (InitializeDtmUiRequest)request;
                return this.HandleInitializeDtmUiRequest(initializeUiRequest);
            }

            if (request is GetSummaryStateRequest)
            {
                var getPageSummaryState = (GetSummaryStateRequest)request;
                return this.HandleGetPageSummaryStateRequest(getPageSummaryState);
            }

            if (request is RegisterPageRequest)
            {
                var registerPageRequest = (RegisterPageRequest)request;
                return this.HandleRegisterPageRequest(registerPageRequest);
            }

            if (request is UnregisterPageRequest)
            {
                var unregisterPageRequest = (UnregisterPageRequest)request;
                return this.HandleUnregisterPageRequest(unregisterPageRequest);
            }

            if (request is ChangeCultureRequest)
            {
                var changeCultureRequest = (ChangeCultureRequest)request;
                return this.HandleChangeCultureRequest(changeCultureRequest);
            }

            if (request is InitializeUploadRequest)
            {
                var initializeUploadRequest = (InitializeUploadRequest)request;
                return this.HandleInitializeUploadRequest(initializeUploadRequest, progressCallback);
            }

            return HandleUnknownRequest(request);
        }

        protected virtual DtmResponseMessage HandleRegisterPageRequest(RegisterPageRequest registerPageRequest)
        {
            if (!_operationMode.HasValue)
            {
                return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            // Registering a page that already has a copy changes nothing. If a parameter group has
            // the same id as the page, the page gets a copy of that group. If not,
            // PageOrientedBlockMode gives it a copy of the default group, and the other modes add
            // nothing, so the page keeps using the Guid.Empty copy. The response is a
            // RegisterPageResponse in every case.
            if (!_workingCopies.ContainsKey(registerPageRequest.PageId))
            {

                var parameterGroup = DeviceModel.OnlineDataset.GetAllGroups().FirstOrDefault(it => it.Id == registerPageRequest.PageId);
                if (parameterGroup != null)
                {
                    var workingCopy = parameterGroup.CreateWorkingCopy(ValueSource.UserInterface);
                    _workingCopies.Add(registerPageRequest.PageId, workingCopy);
                }
                else if (_operationMode == OperationMode.PageOrientedBlockMode)
                {
                    var workingCopy = DeviceModel.OnlineDataset.DefaultParameterGroup.CreateWorkingCopy(ValueSource.UserInterface);
                    _workingCopies.Add(registerPageRequest.PageId, workingCopy);
                }
            }

            return new RegisterPageResponse();
        }

        protected virtual DtmResponseMessage HandleUnregisterPageRequest(UnregisterPageRequest unregisterPageRequest)
        {
            if (!_operationMode.HasValue)
            {
                return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            // A page's copy is undone and removed only in PageOrientedBlockMode. In the other
            // modes it stays in the map with its pending edits. In this mode, unregistering
            // Guid.Empty also removes the fallback copy.
            if (_operationMode.Value == OperationMode.PageOrientedBlockMode && _workingCopies.ContainsKey(unregisterPageRequest.PageId))
            {
                _workingCopies[unregisterPageRequest.PageId].UndoChanges();
                _workingCopies.Remove(unregisterPageRequest.PageId);
            }

            return new UnregisterPageResponse();
        }

        protected virtual DtmResponseMessage HandleSetControlDataRequest(SetControlDataRequest setControlDataRequest)
        {
            if (!_operationMode.HasValue)
            {
                return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            // Returns null only when neither the page nor Guid.Empty has a working copy.
            IWorkingCopy workingCopy = GetWorkingCopy(setControlDataRequest.PageId);
            if (workingCopy == null)
            {
                return new ErrorResponse(string.Format(CultureInfo.InvariantCulture, "A page with id {0} has not been registered.", setControlDataRequest.PageId));
            }
            var parameterId = setControlDataRequest.Id;
            var setControlDataResponse = new SetControlDataResponse { Id = parameterId };

            var mapper = new UiMapper(this.DeviceModel.ResourceProvider, CurrentUiCulture);
            // The UI value is mapped into the working copy only, using the current UI culture. In
            // the block modes it stays pending until an ApplyChangesRequest commits or discards
            // it.
            mapper.ApplyParameterUiValue(workingCopy.ParameterAccess, parameterId, setControlDataRequest.Value);

            // In DirectMode this one parameter is committed and written to the device straight
            // away, under the "WriteParameter" text. HandleChangedParameter does nothing if any
            // parameter in the working copy is invalid.
            if (this._operationMode == OperationMode.DirectMode)
            {
                this.HandleChangedParameter(new List<string> { parameterId }, workingCopy, T("WriteParameter"));
            }

            return setControlDataResponse;
        }

        protected virtual DtmResponseMessage HandleGetControlDataRequest(GetControlDataRequest getControlDataRequest)
        {
            if (!_operationMode.HasValue)
            {
                return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            IWorkingCopy workingCopy = GetWorkingCopy(getControlDataRequest.PageId);
            if (workingCopy == null)
            {
                return new ErrorResponse(string.Format(CultureInfo.InvariantCulture, "A page with id {0} has not been registered.", getControlDataRequest.PageId));
            }

            // The requested ids are read from the device before mapping. Read failures are only
            // logged inside ReadParametersFromDevice, so the mapping below still runs.
            if (getControlDataRequest.DataSource == DataSource.FromDevice)
            {
                ReadParametersFromDevice(getControlDataRequest.ParameterIds);
            }

            var response = new GetControlDataResponse { ParameterInfos = new Dictionary<string, ParameterUiInfo>() };

            // An id that cannot be found is logged and left out of the response dictionary, and
            // the other ids are still mapped. Other exceptions, including the one Dictionary.Add
            // throws for an id listed twice, propagate to DoProcessMessages.
            foreach (var parameterId in getControlDataRequest.ParameterIds)
            {
                try
                {
                    var mapper = new UiMapper(this.DeviceModel.ResourceProvider, CurrentUiCulture);
                    var parameterUiInfo = mapper.GetControlData(workingCopy.ParameterAccess, parameterId);
                    response.ParameterInfos.Add(parameterId, parameterUiInfo);
                }
                catch (ParameterNotFoundException ex)
                {
                    this.DeviceModel.DtmComponent.Logger.LogError(this, ex, string.Format("Failed to get control data, can't find parameter \"{0}\" in OnlineDataset.", parameterId));
                }
            }
            return response;
        }

        protected virtual DtmResponseMessage HandleInitializeUploadRequest(InitializeUploadRequest initializeUploadRequest, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            if (!_operationMode.HasValue)
            {
                return new ErrorResponse("The handler has not been initialized by sending a InitializeUploadRequestMessage.");
            }

            // Initialize Upload Response
            var response = new InitializeUploadResponse { ParameterInfos = new Dictionary<Guid, Dictionary<string, ParameterUiInfo>>() };


            // Merges the ids of all pages into one list without duplicates, so each parameter is
            // read only once. For example, pages A {p1, p2} and B {p2, p3} give [p1, p2, p3].
            var initializeUploadParameterIds = new List<string>();

            // Add all Parameters from all pages to the list
            foreach (var pageParameterPair in initializeUploadRequest.ParameterIds)
            {
                foreach (var parameterId in pageParameterPair.Value)
                {
                    if (initializeUploadParameterIds.IndexOf(parameterId) == -1)
                    {
                        initializeUploadParameterIds.Add(parameterId);
                    }
                }
            }

            // Read parameters from Device
            this.ReadParametersFromDevice(initializeUploadParameterIds, progressCallback);

            // For each page generate response data
            foreach (var pageParameterPair in initializeUploadRequest.ParameterIds)
            {
                // The device read has already happened at this point. A page without a usable copy
                // turns the whole reply into an ErrorResponse, and the data built for earlier
                // pages is discarded. Unlike HandleGetControlDataRequest, this loop does not catch
                // ParameterNotFoundException.
                IWorkingCopy workingCopy = GetWorkingCopy(pageParameterPair.Key);
                if (workingCopy == null)
                {
                    return new ErrorResponse(string.Format(CultureInfo.InvariantCulture, "A page with id {0} has not been registered.", pageParameterPair.Key));
                }
                var parameterResponse = new Dictionary<string, ParameterUiInfo>();

                foreach (var parameterId in pageParameterPair.Value)
                {
                    var mapper = new UiMapper(this.DeviceModel.ResourceProvider, CurrentUiCulture);
                    var controlData = mapper.GetControlData(workingCopy.ParameterAccess, parameterId);
                    parameterResponse.Add(parameterId, controlData);
                }

                response.ParameterInfos[pageParameterPair.Key] = parameterResponse;
            }

            return response;
        }

        protected virtual DtmResponseMessage HandleApplyChangesRequest(ApplyChangesRequest applyChangesRequest)
        {
            if (!this._operationMode.HasValue)
            {
                return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            var workingCopies = new List<IWorkingCopy>();
            // PageOrientedBlockMode applies only the requested page's copy. Every other mode
            // applies all copies in the map, including the Guid.Empty copy.
            if (_operationMode == OperationMode.PageOrientedBlockMode)
            {
                IWorkingCopy workingCopy = GetWorkingCopy(applyChangesRequest.PageId);
                if (workingCopy == null)
                {
                    return new ErrorResponse(string.Format(CultureInfo.InvariantCulture, "A page with id {0} has not been registered.", applyChangesRequest.PageId));
                }
                workingCopies.Add(workingCopy);
            }
            else
            {
                workingCopies.AddRange(_workingCopies.Values);
            }

            foreach (var workingCopy in workingCopies)
            {
                // With Apply set, the dirty parameters of each copy are committed and written
                // under the "ApplyParameterChanges" text. Otherwise the copy's edits are undone.
                // For example, if p1 and p3 are dirty, both are written in one job.
                if (applyChangesRequest.Apply)
                {
                    IList<string> changedParameters = GetChangedParameters(workingCopy);
                    HandleChangedParameter(changedParameters, workingCopy, T("ApplyParameterChanges"));
                }
                else
                {
                    workingCopy.UndoChanges();
                }
            }

            return new ApplyChangesResponse();
        }

        protected virtual DtmResponseMessage HandleInitializeDtmUiRequest(InitializeDtmUiRequest initializeDtmUiRequest)
        {
            // The mode is stored before the culture is built. If the CultureInfo constructor
            // throws for the name, the mode stays set even though the request returns an error.
            // Sending this request again replaces both the mode and the culture.
            _operationMode = initializeDtmUiRequest.OperationMode;
            CurrentUiCulture = new CultureInfo(initializeDtmUiRequest.CultureName);

            var response = new InitializeDtmUiResponse();

            // Device name and vendor come from the identity of the active device type, and the
            // second line shows the device label.
            var activeDeviceTypeInformation = DeviceModel.DtmComponent.RuntimeInformation.GetDeviceType(DeviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType);
            response.DeviceName = activeDeviceTypeInformation.Identity.Name;
            response.DtmSpecificLine1 = activeDeviceTypeInformation.Identity.Vendor;
            response.DtmSpecificLine2 = GetDeviceLabel();

            return response;
        }

        protected virtual DtmResponseMessage HandleGetPageSummaryStateRequest(GetSummaryStateRequest request)
        {
            if (!this._operationMode.HasValue)
            {
                return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            var reposonse = new GetSummaryStateResponse();
            IWorkingCopy workingCopy = GetWorkingCopy(request.PageId);
            // The summary is the highest ParameterState among the listed OnlineParameters,
            // compared by enum value. Ids that do not resolve to an OnlineParameter are skipped.
            // An empty list yields Normal.
            ParameterState summaryState = ParameterState.Normal;
            foreach (var parameterId in request.ParameterIds)
            {
                var paraeter = workingCopy.ParameterAccess.GetParameter(parameterId) as OnlineParameter;
                if (paraeter != null)
                {
                    ParameterState state = paraeter.GetState();
                    if (state > summaryState)
                    {
                        summaryState = state;
                    }
                }
            }
            reposonse.SummaryState = summaryState;
            return reposonse;
        }

        protected virtual void ReadParametersFromDevice(IEnumerable<string> parameterIds)
        {
            // Passes a progress callback that does nothing.
            ReadParametersFromDevice(parameterIds, (info, state) => { });
        }

        protected virtual void ReadParametersFromDevice(IEnumerable<string> parameterIds, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            // read parameters from the device
            var workingCopy = this.DeviceModel.OnlineDataset.CreateWorkingCopy(ValueSource.PhysicalDevice);
            // The job writes into a fresh working copy sourced from the physical device, not into
            // any page copy. It runs synchronously, and EndExecute blocks until the reads finish.
            var readJob = new CommunicationJob(this.DeviceModel, workingCopy, DtmOperationExecutionType.Synchronous);

            foreach (var parameterId in parameterIds)
            {
                readJob.AddReadRequest(new ParameterReadRequest { ParameterId = parameterId });
            }

            // Read failures are logged and swallowed, and callers continue with whatever values
            // the dataset holds.
            try
            {
                // Each progress report of the job is passed through ReadDataJobProgress to the
                // UI's callback.
                IAsyncResult jobResult = readJob.BeginExecute(null, (info, state) => this.ReadDataJobProgress(info, state, progressCallback), null);
                readJob.EndExecute(jobResult);
            }
            catch (ParameterNotFoundException ex)
            {
                DeviceModel.DtmComponent.Logger.LogError(this, ex, string.Format("Can't find parameter \"{0}\" in OnlineDataset.", ex.ParameterId));
            }
            catch (Exception ex)
            {
                DeviceModel.DtmComponent.Logger.LogError(this, ex, "An exception be thrown while trying read data from device.");
            }
        }

        protected virtual void WriteParametersToDevice(IList<ParameterDescription> parameterDescriptions, ResourceToken description)
        {
            // write parameter changes to the device
            var workingCopy = this.DeviceModel.OnlineDataset.CreateWorkingCopy(ValueSource.PhysicalDevice);
            // The resource token is handed to the job as the description of this write.
            var writeJob = new CommunicationJob(this.DeviceModel, workingCopy, DtmOperationExecutionType.Synchronous, description);

            // Only ids that resolve to a writeable OnlineValueParameter are queued. Any other id
            // is dropped without a log entry.
            foreach (var parameterDescription in parameterDescriptions)
            {
                var parameter = workingCopy.ParameterAccess.GetParameter(parameterDescription.Name) as OnlineValueParameter;
                if (parameter != null && parameter.IsWriteable)
                {
                    writeJob.AddWriteRequest(new ParameterWriteRequest { ParameterId = parameterDescription.Name, ParameterOriginalValue = parameterDescription });
                }
            }

            // Unlike reads, write errors are not caught here and propagate to DoProcessMessages.
            // By then HandleChangedParameter has already committed the working copy.
            IAsyncResult jobResult = writeJob.BeginExecute(null, null, null);
            writeJob.EndExecute(jobResult);
        }

        /// <summary>
        /// Converts the job's non-generic ProgressInfo into ProgressInfo&lt;T&gt;, copying the
        /// percentage and the message. Null progress infos are not forwarded.
        /// </summary>
        private void ReadDataJobProgress<T>(ProgressInfo progressinfo, object asyncstate, ProgressCallback<T> progressCallback)
        {
            if (progressinfo != null)
            {
                var progressInfo = new ProgressInfo<T>(progressinfo.PercentComplete) { Message = progressinfo.Message };
                progressCallback(progressInfo, asyncstate);
            }
        }

        /// <summary>
        /// Looks up the page's own copy first and falls back to the Guid.Empty copy. Returns null
        /// when neither exists.
        /// </summary>
        protected IWorkingCopy GetWorkingCopy(Guid pageId)
        {
            IWorkingCopy wc = null;
            if (_workingCopies.ContainsKey(pageId))
            {
                wc = _workingCopies[pageId];
            }
            if (wc == null && _workingCopies.ContainsKey(Guid.Empty))
            {
                wc = _workingCopies[Guid.Empty];
            }
            return wc;
        }

        /// <summary>
        /// Collects the ids of every parameter in the copy whose IsDirty flag is set.
        /// </summary>
        private IList<string> GetChangedParameters(IWorkingCopy workingCopy)
        {
            var changedParameters = new List<string>();
            foreach (IParameter parameter in workingCopy.ParameterAccess.AllParameters)
            {
                if (parameter.IsDirty)
                {
                    changedParameters.Add(parameter.Id);
                }
            }

            return changedParameters;
        }

        private void HandleChangedParameter(IList<string> changedParameterIds, IWorkingCopy changedWorkingCopy, ResourceToken description)
        {
            // Nothing is committed or written if the list is empty or any parameter in the copy is
            // invalid, so the edits stay pending. The descriptions are built before CommitChanges
            // and go to the write job as ParameterOriginalValue.
            if (changedParameterIds.Count > 0 && changedWorkingCopy.AllParametersValid())
            {
                IList<ParameterDescription> parameterDescriptions = this.CreateParameterDescriptions(changedParameterIds);
                changedWorkingCopy.CommitChanges();
                this.WriteParametersToDevice(parameterDescriptions, description);
            }
        }

        protected IList<ParameterDescription> CreateParameterDescriptions(IEnumerable<string> parameterIds)
        {
            var list = new List<ParameterDescription>();
            // A new working copy of the online dataset is created with no value source argument.
            // Ids that do not resolve to an OnlineValueParameter produce no description.
            IWorkingCopy workingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy();
            foreach (var parameterId in parameterIds)
            {
                var parameter = workingCopy.ParameterAccess.GetParameter(parameterId) as OnlineValueParameter;
                if (parameter != null)
                {
                    ParameterDescription description = this.CreateParameterDescription(parameter);
                    list.Add(description);
                }
            }

            return list;
        }

        private ParameterDescription CreateParameterDescription(OnlineValueParameter onlineParameter)
        {
            var name = onlineParameter.Id;
            // An insecure parameter's value is recorded as "?". The unit and label tokens are
            // translated through the device model's resource provider.
            var value = onlineParameter.IsInsecure ? "?" : onlineParameter.GetValue().ToString();
            var unit = DeviceModel.ResourceProvider.TranslateToken(onlineParameter.Unit);
            var descriptor = DeviceModel.ResourceProvider.TranslateToken(onlineParameter.Label);

            // The description carries the parameter id as its name and the translated label as its
            // Descriptor.
            return new ParameterDescription(name, value, unit) { Descriptor = descriptor };
        }
    }
}
