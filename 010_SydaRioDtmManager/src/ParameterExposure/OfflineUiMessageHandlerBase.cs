/*
 * Routes UI request messages from parameter pages to handlers that read and write offline
 * parameters through working copies kept per page. DoProcessMessages walks the requests in order
 * and sends each through ProcessRequest, turning any exception into an ErrorResponse, then sets
 * the collected list as the operation result unless cancellation was requested. The shared state
 * is a dictionary of working copies keyed by page id, seeded with a fallback copy under
 * Guid.Empty, and a nullable operation mode that InitializeDtmUiRequest sets. Each handler this
 * class defines, apart from the initialize handler, answers with an error while the mode is unset,
 * so initialization must come first. Unregister undoes uncommitted changes in every held working
 * copy.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.Parameter.Exceptions;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.ParameterGroups;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Gui;

#endregion Imports

namespace SydaRio.DtmManager.ParameterExposure
{
    /// <summary>
    /// Handles UI messages for parameter access pages that access the offline parameter object model.
    /// </summary>
    public class OfflineUiMessageHandlerBase : UiMessageHandlerBase
    {
        #region Private Fields

        /// <summary>
        /// Working copies keyed by page id; the Guid.Empty entry is the dataset-wide copy made in
        /// the constructor, which GetWorkingCopy falls back to for pages that have no entry of
        /// their own.
        /// </summary>
        private readonly Dictionary<Guid, IWorkingCopy> _workingCopies;
        /// <summary>
        /// Stays null until an InitializeDtmUiRequest arrives; the handlers test this field, not
        /// the OperationMode property, to detect a handler that has not been initialized.
        /// </summary>
        private OperationMode? _operationMode;

        #endregion

        #region Construction

        public OfflineUiMessageHandlerBase(DeviceModelBase deviceModel)
            : base(deviceModel, DtmOperationExecutionType.Asynchronous)
        {
            _workingCopies = new Dictionary<Guid, IWorkingCopy>();
            // The fallback copy spans the whole offline dataset, so a page whose id matches no
            // parameter group can still read and write values through it.
            var initialWorkingCopy =
                deviceModel.OfflineDataset.CreateWorkingCopy(ValueSource.UserInterface);
            // Guid.Empty is reserved for this fallback; it survives until Unregister clears the
            // dictionary.
            _workingCopies.Add(Guid.Empty, initialWorkingCopy);
        }

        #endregion Construction

        #region Properties

        protected OperationMode OperationMode
        {
            get
            {
                // Reports BlockMode before initialization, but this default does not affect the
                // guards in the handlers below, which still see null.
                return _operationMode ?? OperationMode.BlockMode;
            }
        }

        #endregion Properties

        #region IDtmUiMessageHandler Members

        /// <summary>
        /// Handles the specified request and creates a response.
        /// </summary>
        /// <param name="dtmOperationContext">The DTM operation context.</param>
        /// <param name="requestMessages">The request message.</param>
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

            List<DtmResponseMessage> responses = new List<DtmResponseMessage>();
            foreach (DtmRequestMessage requestMessage in requestMessages)
            {
                // Cancellation is checked before each request, so a cancel throws out of the loop,
                // skips the remaining requests and leaves the operation without a result.
                if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // Failures are caught per request, so the response list keeps one entry per
                // request in the same order, with an ErrorResponse in place of any request that
                // threw.
                try
                {
                    var responseMessage = ProcessRequest(requestMessage, progressCallback);
                    
                    responses.Add(responseMessage);
                }
                catch (Exception ex)
                {
                    DeviceModel.DtmComponent.Logger.LogError(this, ex, string.Format("An exception occured will processing {0} UI message.", requestMessage.GetType().AssemblyQualifiedName));
                    responses.Add(new ErrorResponse { ErrorDescription = ex.Message });
                }
            }

            // The cancellation check and SetResult run under the device model's cancel lock, so
            // code taking the same lock cannot change the cancellation state between the check and
            // the result being set.
            lock (DeviceModel.UiMessageCancelSyncObj)
            {
                if (cancellationToken.IsCancellationRequested == false)
                {
                    dtmOperationContext.SetResult(responses);
                }
            }
        }

        /// <summary>
        /// Unregisters this handler.
        /// </summary>
        public override void Unregister()
        {
            // Discards pending edits in every copy, including the Guid.Empty fallback; after
            // Clear, GetWorkingCopy returns null for every page id, so page requests get "not
            // registered" errors.
            foreach (IWorkingCopy workingCopy in _workingCopies.Values)
            {
                workingCopy.UndoChanges();
            }
            _workingCopies.Clear();
        }

        #endregion IDtmUiMessageHandler Members

        /// <summary>
        /// Processes a request.
        /// </summary>
        protected virtual DtmResponseMessage ProcessRequest(
            DtmRequestMessage request, 
            ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            DtmResponseMessage response;
            // Dispatch is by runtime type of the request; any type not listed here goes to
            // HandleUnknownRequest.
            if (request is GetControlDataRequest)
            {
                var getControlDataRequest = (GetControlDataRequest)request;
                response = HandleGetControlDataRequest(getControlDataRequest);
            }
            else if (request is SetControlDataRequest)
            {
                SetControlDataRequest setControlDataRequest = (SetControlDataRequest)request;
                response = HandleSetControlDataRequest(setControlDataRequest);
            }
            else if (request is ApplyChangesRequest)
            {
                ApplyChangesRequest applyChangesRequest = (ApplyChangesRequest)request;
                response = HandleApplyChangesRequest(applyChangesRequest);
            }
            else if (request is InitializeDtmUiRequest)
            {
                InitializeDtmUiRequest initializeDtmUiRequest = (InitializeDtmUiRequest)request;
                response = HandleInitializeDtmUiRequest(initializeDtmUiRequest);
            }
            else if (request is GetSummaryStateRequest)
            {
                GetSummaryStateRequest getSummaryStateRequest = (GetSummaryStateRequest)request;
                response = HandleGetPageSummaryStateRequest(getSummaryStateRequest);
            }
            else if (request is RegisterPageRequest)
            {
                RegisterPageRequest registerPageRequest = (RegisterPageRequest)request;
                response = HandleRegisterPageRequest(registerPageRequest);
            }
            else if (request is UnregisterPageRequest)
            {
                UnregisterPageRequest unregisterPageRequest = (UnregisterPageRequest)request;
                response = HandleUnregisterPageRequest(unregisterPageRequest);
            }
            else if (request is ChangeCultureRequest)
            {
                var changeCultureRequest = (ChangeCultureRequest)request;
                response = HandleChangeCultureRequest(changeCultureRequest);
            }
            else
            {
                response = HandleUnknownRequest(request);
            }
            return response;
        }

        /// <summary>
        /// Handles the RegisterPageRequest by creating a working copy that is associated
        /// with the PageId.
        /// </summary>
        protected virtual DtmResponseMessage HandleRegisterPageRequest(
            RegisterPageRequest registerPageRequest)
        {
            // Registration before initialization is refused, because which copy a page gets
            // depends on the operation mode.
            if (_operationMode == null)
            {
                return new ErrorResponse(
                    "The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            // Registering an already registered page keeps its existing copy and any pending
            // edits, and still returns a success response.
            if (!_workingCopies.ContainsKey(registerPageRequest.PageId))
            {
                // A page gets its own copy only when a parameter group's Id equals the page id.
                var parameterGroup =
                    DeviceModel.OfflineDataset.GetAllGroups().FirstOrDefault(it => it.Id == registerPageRequest.PageId);
                if (parameterGroup != null)
                {
                    var workingCopy = parameterGroup.CreateWorkingCopy(ValueSource.UserInterface);
                    _workingCopies.Add(registerPageRequest.PageId, workingCopy);
                }
                else
                    if (_operationMode == OperationMode.PageOrientedBlockMode)
                    {
                        // PageOrientedBlockMode is meant to be used with device types that consist
                        // of one global parameter group that contains all parameters independent from
                        // the page.
                        var workingCopy = DeviceModel.OfflineDataset.DefaultParameterGroup.CreateWorkingCopy(ValueSource.UserInterface);
                        // In PageOrientedBlockMode an unmatched page gets a private copy of the
                        // default group; in the other modes nothing is added and the page later
                        // falls back to the Guid.Empty copy, yet the response still reports
                        // success.
                        _workingCopies.Add(registerPageRequest.PageId, workingCopy);
                    }
            }
            return new RegisterPageResponse();
        }

        /// <summary>
        /// Handles the UnregisterPageRequest by removing the working copy that is associated
        /// with the specified PageId.
        /// </summary>
        protected virtual DtmResponseMessage HandleUnregisterPageRequest(
            UnregisterPageRequest unregisterPageRequest)
        {
            if (_operationMode == null)
            {
                return new ErrorResponse(
                    "The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            // Page copies are dropped only in PageOrientedBlockMode, after their uncommitted edits
            // are undone; in the other modes a registered copy and its pending edits stay until
            // Unregister.
            if (_operationMode.Value == OperationMode.PageOrientedBlockMode && _workingCopies.ContainsKey(unregisterPageRequest.PageId))
            {
                _workingCopies[unregisterPageRequest.PageId].UndoChanges();
                _workingCopies.Remove(unregisterPageRequest.PageId);
            }
            return new UnregisterPageResponse();
        }

        /// <summary>
        /// Sets the UI value at the parameter access layer.
        /// </summary>
        protected virtual DtmResponseMessage HandleSetControlDataRequest(
            SetControlDataRequest setControlDataRequest)
        {
            if (_operationMode == null)
            {
                return new ErrorResponse(
                    "The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            // Resolves to the page's own copy or the Guid.Empty fallback, so the error below
            // arises only after Unregister has cleared the dictionary.
            var workingCopy = GetWorkingCopy(setControlDataRequest.PageId);
            if (workingCopy == null)
            {
                return new ErrorResponse(
                    string.Format(CultureInfo.InvariantCulture, 
                    "A page with id {0} has not been registered.", setControlDataRequest.PageId));
            }

            var id = setControlDataRequest.Id;
            var responseMessage = new SetControlDataResponse { Id = id };

            // The mapper is built with the current UI culture, set by the initialize request, and
            // writes the converted value for the control id into the working copy.
            var uiMapper = new UiMapper(DeviceModel.ResourceProvider, CurrentUiCulture);
            uiMapper.ApplyParameterUiValue(workingCopy.ParameterAccess, id, setControlDataRequest.Value);
            // In DirectMode each edit is committed at once, but only while every parameter in the
            // copy is valid; otherwise, and in the other modes, the edit stays pending until an
            // ApplyChangesRequest. This path commits without saving the offline dataset.
            if (_operationMode == OperationMode.DirectMode &&
                workingCopy.AllParametersValid())
            {
                workingCopy.CommitChanges();
            }

            return responseMessage;
        }

        /// <summary>
        /// Gets the UI data from the parameter access layer.
        /// </summary>
        protected virtual DtmResponseMessage HandleGetControlDataRequest(
            GetControlDataRequest getControlDataRequest)
        {
            if (_operationMode == null)
            {
                return new ErrorResponse(
                    "The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            var workingCopy = GetWorkingCopy(getControlDataRequest.PageId);
            if (workingCopy == null)
            {
                return new ErrorResponse(
                    string.Format(CultureInfo.InvariantCulture,
                    "A page with id {0} has not been registered.", getControlDataRequest.PageId));
            }

            var responseMessage = new GetControlDataResponse
                { ParameterInfos = new Dictionary<string, ParameterUiInfo>() };
            // Each parameter is handled on its own, so a missing parameter is logged and left out
            // of ParameterInfos while the others are still returned. A repeated id makes
            // Dictionary.Add throw, which DoProcessMessages turns into an ErrorResponse for the
            // whole request.
            foreach (var parameterId in getControlDataRequest.ParameterIds)
            {
                try
                {
                    // A new mapper is created for every parameter id, using the culture current at
                    // that moment.
                    var uiMapper = new UiMapper(
                        DeviceModel.ResourceProvider,
                        CurrentUiCulture);
                    var parameterUiInfo = uiMapper.GetControlData(
                        workingCopy.ParameterAccess, parameterId);
                    responseMessage.ParameterInfos.Add(parameterId, parameterUiInfo);
                }
                catch (ParameterNotFoundException notFoundException)
                {
                    DeviceModel.DtmComponent.Logger.LogError(this, notFoundException,
                        string.Format("Failed to get control data, can't find parameter \"{0}\" in OfflineDataset.",
                        parameterId));
                }
            }
            return responseMessage;
        }

        /// <summary>
        /// Applies or undoes the changes that were applied at the working copy since the 
        /// last commit operation.
        /// </summary>
        protected virtual DtmResponseMessage HandleApplyChangesRequest(
            ApplyChangesRequest applyChangesRequest)
        {
            if (_operationMode == null)
            {
                return new ErrorResponse(
                    "The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
            }

            var workingCopy = GetWorkingCopy(applyChangesRequest.PageId);
            if (workingCopy == null)
            {
                return new ErrorResponse(
                    string.Format(CultureInfo.InvariantCulture,
                    "A page with id {0} has not been registered.", applyChangesRequest.PageId));
            }

            // Apply commits only when every parameter is valid; with any invalid parameter nothing
            // is committed or saved, but the response is still a plain ApplyChangesResponse.
            if (applyChangesRequest.Apply)
            {
                if (workingCopy.AllParametersValid())
                {
                    workingCopy.CommitChanges();
                    // Saving follows the commit, so the saved offline dataset contains the values
                    // just committed from the working copy.
                    DeviceModel.SaveOfflineDatasetWithTransaction();
                }
            }
            else
            {
                // Apply set to false throws away every edit made since the last commit.
                workingCopy.UndoChanges();
            }

            return new ApplyChangesResponse();
        }

        /// <summary>
        /// Handles the InitializeDtmUiRequest message type.
        /// </summary>
        protected virtual DtmResponseMessage HandleInitializeDtmUiRequest(
            InitializeDtmUiRequest initializeDtmUiRequest)
        {
            // The mode is stored before the culture is parsed, so an unknown CultureName throws
            // from the CultureInfo constructor, which DoProcessMessages reports as an
            // ErrorResponse, while the handler counts as initialized.
            _operationMode = initializeDtmUiRequest.OperationMode;
            CurrentUiCulture = new CultureInfo(initializeDtmUiRequest.CultureName);

            var responseMessage = new InitializeDtmUiResponse();
            // Name and vendor come from the configuration of the active device type; the second
            // line holds the device label.
            ITypeConfiguration dtmDeviceInfo = DeviceModel.DtmComponent.RuntimeInformation.GetDeviceType(
                DeviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType);
            responseMessage.DeviceName = dtmDeviceInfo.Identity.Name;
            responseMessage.DtmSpecificLine1 = dtmDeviceInfo.Identity.Vendor;
            responseMessage.DtmSpecificLine2 = GetDeviceLabel();
            return responseMessage;
        }

        /// <summary>
        /// Gets the page summary state for the specified request.
        /// </summary>
        protected virtual DtmResponseMessage HandleGetPageSummaryStateRequest(
            GetSummaryStateRequest request)
        {
            if (_operationMode == null)
            {
                return new ErrorResponse(
                    "The handler has not been initialized by sending a GetSummaryStateRequestMessage.");
            }

            var response = new GetSummaryStateResponse();
            // Resolved like the other handlers: the page's own copy, otherwise the Guid.Empty
            // fallback.
            var workingCopy = GetWorkingCopy(request.PageId);
            // The page state is the highest ParameterState among the listed parameters, compared
            // by enum value and starting from Normal; for example, one parameter above Normal and
            // the rest Normal yields that higher state.
            var pageStatus = ParameterState.Normal;
            foreach (var parameterId in request.ParameterIds)
            {
                var parameter = workingCopy.ParameterAccess.GetParameter(parameterId) as OfflineParameter;
                // Parameters that are not OfflineParameter instances are skipped and do not affect
                // the summary.
                if (parameter != null)
                {
                    var parameterState = parameter.GetState();
                    if (parameterState > pageStatus)
                    {
                        pageStatus = parameterState;
                    }
                }
            }
            response.SummaryState = pageStatus;

            return response;
        }

        /// <summary>
        /// Gets the <see cref="IWorkingCopy"/> object that is associated with the 
        /// UI page with the specified ID.
        /// </summary>
        protected IWorkingCopy GetWorkingCopy(Guid pageId)
        {
            IWorkingCopy workingCopy = null;
            // An exact page match takes priority over the fallback.
            if (_workingCopies.ContainsKey(pageId))
            {
                workingCopy = _workingCopies[pageId];
            }

            // A page without its own entry uses the dataset-wide Guid.Empty copy; null is returned
            // only when neither entry exists.
            if ((workingCopy == null) && _workingCopies.ContainsKey(Guid.Empty))
            {
                workingCopy = _workingCopies[Guid.Empty];
            }
            return workingCopy;
        }
    }
}
