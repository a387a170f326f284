using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Parameter.Model.ParameterGroups;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.OnlineBlockParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Online;

namespace SydaRio.DtmManager.ParameterExposure
{
	/// <summary>
	/// Base for UI message handlers that keep one working copy per registered page, plus an unnamed
	/// default copy under Guid.Empty that pages fall back to.
	/// </summary>
	public abstract class OnlineUiMessageHandlerBase : UiMessageHandlerBase
	{
		/// <summary>
		/// Key Guid.Empty holds the default copy created in the constructor; other keys are page
		/// ids added by HandleRegisterPageRequest.
		/// </summary>
		private readonly Dictionary<Guid, IWorkingCopy> _workingCopies;

		protected OperationMode? _operationMode;

		/// <summary>
		/// Reads as BlockMode until an InitializeDtmUiRequest has set the mode, but the handlers
		/// test _operationMode itself to detect the uninitialized state.
		/// </summary>
		protected OperationMode OperationMode
		{
			get
			{
				if (!_operationMode.HasValue)
				{
					return OperationMode.BlockMode;
				}

				return _operationMode.Value;
			}
		}

		public OnlineUiMessageHandlerBase(DeviceModelBase deviceModel)
			: base(deviceModel, DtmOperationExecutionType.Synchronous)
		{
			//By default, we always operate on an unnamed working copy which is filled with all data of the online data set 
			//during the handling of the InitializeDtmUiRequest message. 
			//This working copy is the basis for all read and write operations that are performed when implementing the methods responsible
			//for processing the UI messages. When responding to a SetControlDataRequest message, the sub data type handler will typically
			//modify the parameter of this working copy. Since all parameter of this working copy are bound to the ParameterGuiBinding instances
			//residing in the UI thread, the GUI will also be updated accordingly. In direct mode, the GUI always display the data of the OnlineDataset. 
			//Therefore, Updating the GUI would have no effect when modifing the data of this working copy. However, in direct mode, the
			//communication procedures write the data back to the OnlineDataset when data is read or written from/to the device. Therefore,
			//updating the GUI covers these cases implicitly. In block mode or page oriented block mode this procedures will not update
			//the OnlineDataset in general, they will only update the default working copy or the page specific working copies.
			//Committing the changes of the default or the page specific working copies has then be explicitly triggered by the UI. This will
			//update the OnlineMode dataset accordingly which then triggers an update of the GUI binding.

			_workingCopies = new Dictionary<Guid, IWorkingCopy>();
			// Registered under Guid.Empty so GetWorkingCopy always has a fallback for pages
			// without their own copy.
			IWorkingCopy onlineWorkingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy();
			_workingCopies.Add(Guid.Empty, onlineWorkingCopy);
		}

		/// <summary>
		/// Processes requests in order and collects one response per request; a failing request
		/// becomes an ErrorResponse instead of aborting the rest of the batch.
		/// </summary>
		public override void DoProcessMessages(ManualDtmOperation<IEnumerable<DtmResponseMessage>> dtmOperationContext, DtmOperationCancellationToken cancellationToken, IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
		{
			if (dtmOperationContext == null)
			{
				throw new ArgumentNullException("dtmOperationContext");
			}

			if (requestMessages == null)
			{
				throw new ArgumentNullException("requestMessages");
			}

			List<DtmResponseMessage> responseMessages = new List<DtmResponseMessage>();
			foreach (DtmRequestMessage requestMessage in requestMessages)
			{
				// Cancellation is checked between requests only, so a request already running
				// finishes first.
				if (cancellationToken.IsCancellationRequested)
				{
					cancellationToken.ThrowIfCancellationRequested();
				}

				try
				{
					DtmResponseMessage responseMessage = ProcessRequest(requestMessage, progressCallback);
					responseMessages.Add(responseMessage);
				}
				catch (Exception e)
				{
					// Only the exception message reaches the UI; the stack trace and exception
					// type are dropped.
					responseMessages.Add(new ErrorResponse {ErrorDescription = e.Message});
				}
			}

			// The lock together with the second cancellation check keeps a result from being set
			// on an operation that was cancelled after the loop finished.
			lock (DeviceModel.UiMessageCancelSyncObj)
			{
				if (!cancellationToken.IsCancellationRequested)
				{
					dtmOperationContext.SetResult(responseMessages);
				}
			}
		}

		/// <summary>
		/// Discards pending edits in every working copy, including the default one, and then
		/// empties the dictionary, so GetWorkingCopy returns null afterwards.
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
		/// Dispatches on the runtime message type; any type not listed here goes to
		/// HandleUnknownRequest.
		/// </summary>
		protected virtual DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
		{
			if (request is GetControlDataRequest)
			{
				var getControlDataRequest = (GetControlDataRequest)request;
				return HandleGetControlDataRequest(getControlDataRequest);
			}

			if (request is SetControlDataRequest)
			{
				var setControlDataRequest = (SetControlDataRequest)request;
				return HandleSetControlDataRequest(setControlDataRequest);
			}

			if (request is ApplyChangesRequest)
			{
				var applyChangesRequest = (ApplyChangesRequest)request;
				return HandleApplyChangesRequest(applyChangesRequest);
			}

			if (request is InitializeDtmUiRequest)
			{
				var initializeDtmUiRequest = (InitializeDtmUiRequest)request;
				return HandleInitializeDtmUiRequest(initializeDtmUiRequest);
			}

			if (request is GetSummaryStateRequest)
			{
				var getSummaryStateRequest = (GetSummaryStateRequest)request;
				return HandleGetPageSummaryStateRequest(getSummaryStateRequest);
			}

			if (request is RegisterPageRequest)
			{
				var registerPageRequest = (RegisterPageRequest)request;
				return HandleRegisterPageRequest(registerPageRequest);
			}

			if (request is UnregisterPageRequest)
			{
				var unregisterPageRequest = (UnregisterPageRequest)request;
				return HandleUnregisterPageRequest(unregisterPageRequest);
			}

			if (request is ChangeCultureRequest)
			{
				var changeCultureRequest = (ChangeCultureRequest)request;
				return HandleChangeCultureRequest(changeCultureRequest);
			}

			if (request is InitializeUploadRequest)
			{
				var initializeUploadRequest = (InitializeUploadRequest)request;
				return HandleInitializeUploadRequest(initializeUploadRequest, progressCallback);
			}

			return HandleUnknownRequest(request);
		}

		/// <summary>
		/// Registering an already known page id is a no-op. If the id matches no parameter group
		/// and the mode is not PageOrientedBlockMode, nothing is added and the page later resolves
		/// to the default copy.
		/// </summary>
		protected virtual DtmResponseMessage HandleRegisterPageRequest(RegisterPageRequest registerPageRequest)
		{
			if (!_operationMode.HasValue)
			{
				return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
			}

			if (!_workingCopies.ContainsKey(registerPageRequest.PageId))
			{
				//Create a working copy.
				//Determine relevant group
				IParameterGroup parameterGroup = DeviceModel.OnlineDataset.GetAllGroups().FirstOrDefault(it => it.Id == registerPageRequest.PageId);
				if (parameterGroup != null)
				{
					IWorkingCopy workingCopy = parameterGroup.CreateWorkingCopy();
					_workingCopies.Add(registerPageRequest.PageId, workingCopy);
				}
				else
				{
					if (_operationMode == OperationMode.PageOrientedBlockMode)
					{
						//If the parameter group is not defined in the resource file, then we operate
						//on the default parameter group in page oriented block mode.
						IWorkingCopy workingCopy = DeviceModel.OnlineDataset.DefaultParameterGroup.CreateWorkingCopy();
						_workingCopies.Add(registerPageRequest.PageId, workingCopy);
					}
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

			// Outside PageOrientedBlockMode, unregistering keeps the page copy and its pending
			// edits.
			if (_operationMode.Value == OperationMode.PageOrientedBlockMode)
			{
				if (_workingCopies.ContainsKey(unregisterPageRequest.PageId))
				{
					//Discard all changes and remove the working copy from the dictionary
					_workingCopies[unregisterPageRequest.PageId].UndoChanges();
					_workingCopies.Remove(unregisterPageRequest.PageId);
				}
			}

			return new UnregisterPageResponse();
		}

		/// <summary>
		/// Writes the UI value into the page copy, or into the default copy when the page has none;
		/// only DirectMode sends it to the device right away.
		/// </summary>
		protected virtual DtmResponseMessage HandleSetControlDataRequest(SetControlDataRequest setControlDataRequest)
		{
			if (!_operationMode.HasValue)
			{
				return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
			}

			//Find working copy
			IWorkingCopy workingCopy = GetWorkingCopy(setControlDataRequest.PageId);
			if (workingCopy == null)
			{
				return new ErrorResponse(string.Format(CultureInfo.InvariantCulture, "A page with id {0} has not been registered.", setControlDataRequest.PageId));
			}

			string id = setControlDataRequest.Id;
			var responseMessage = new SetControlDataResponse {Id = id};

			var mapper = new UiMapper(DeviceModel.ResourceProvider, CurrentUiCulture);
			// Throws ArgumentNullException when the id is not a ParameterCore in this copy;
			// DoProcessMessages turns that into an ErrorResponse.
			mapper.ApplyParameterUiValue(workingCopy.ParameterAccess, id, setControlDataRequest.Value);

			if (_operationMode == OperationMode.DirectMode)
			{
				//In direct mode:
				//Transmit value to device
				WriteParametersToDevice(new[] {id}, workingCopy);
			}

			return responseMessage;
		}

		protected abstract void WriteParametersToDevice(IEnumerable<string> parameterIds, IWorkingCopy onlineWorkingCopy);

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

			// The device read runs on a fresh copy of the online dataset, not on this page copy,
			// and read failures are swallowed, so the values returned below come from the page
			// copy in any case.
			if (getControlDataRequest.DataSource == DataSource.FromDevice)
			{
				ReadParametersFromDevice(getControlDataRequest.ParameterIds);
			}
			var responseMessage = new GetControlDataResponse { ParameterInfos = new Dictionary<string, ParameterUiInfo>() };

			// A duplicate parameter id in the request makes Dictionary.Add throw, which turns the
			// whole request into an error.
			foreach (string parameterId in getControlDataRequest.ParameterIds)
			{
				var mapper = new UiMapper(DeviceModel.ResourceProvider, CurrentUiCulture);
				ParameterUiInfo parameterUiInfo = mapper.GetControlData(workingCopy.ParameterAccess, parameterId);
				responseMessage.ParameterInfos.Add(parameterId, parameterUiInfo);
			}

			return responseMessage;
		}

		protected virtual DtmResponseMessage HandleInitializeUploadRequest(InitializeUploadRequest initializeUploadRequest, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
		{
			if (!_operationMode.HasValue)
			{
				return new ErrorResponse("The handler has not been initialized by sending a InitializeUploadRequestMessage.");
			}

			var responseMessage = new InitializeUploadResponse { ParameterInfos = new Dictionary<Guid, Dictionary<string, ParameterUiInfo>>() };

			//Read data from device to online data set
			var parameterIds = new List<string>();
			// Merges the ids of all pages without duplicates, so each parameter is read once.
			// IndexOf makes this quadratic in the number of ids.
			foreach (var kvp in initializeUploadRequest.ParameterIds)
			{
				foreach (string parameterId in kvp.Value)
				{
					if (parameterIds.IndexOf(parameterId) == -1)
					{
						parameterIds.Add(parameterId);
					}
				}
			}

			ReadParametersFromDevice(parameterIds, progressCallback);

			foreach (var kvp in initializeUploadRequest.ParameterIds)
			{
				//Get working copy
				IWorkingCopy workingCopy = GetWorkingCopy(kvp.Key);
				// Returns an error at the first unregistered page, after the device read has
				// already run and dropping the pages already built; it only occurs once even the
				// default copy is gone.
				if (workingCopy == null)
				{
					return new ErrorResponse(string.Format(CultureInfo.InvariantCulture, "A page with id {0} has not been registered.", kvp.Key));
				}

				var page = new Dictionary<string, ParameterUiInfo>();
				foreach (var parameterId in kvp.Value)
				{
					var mapper = new UiMapper(DeviceModel.ResourceProvider, CurrentUiCulture);
					ParameterUiInfo parameterUiInfo = mapper.GetControlData(workingCopy.ParameterAccess, parameterId);
					page.Add(parameterId, parameterUiInfo);
				}

				responseMessage.ParameterInfos[kvp.Key] = page;
			}

			return responseMessage;
		}

		/// <summary>
		/// In PageOrientedBlockMode only the requested page is applied or discarded; in the other
		/// modes every copy, including the default, is handled together.
		/// </summary>
		protected virtual DtmResponseMessage HandleApplyChangesRequest(ApplyChangesRequest applyChangesRequest)
		{
			if (!_operationMode.HasValue)
			{
				return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
			}

			var workingCopies = new List<IWorkingCopy>();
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
				//In the other cases commit all working copies to the online data set.
				workingCopies.AddRange(_workingCopies.Values);
			}

			foreach (IWorkingCopy workingCopy in workingCopies)
			{
				if (applyChangesRequest.Apply)
				{
					//Transmit all dirty parameters to the device 
					//NOTE: FDT needs this cumulative approach since it does not ensure that all index are
					//secured when changes are applied. Hence, all potentially dirty pages have to be applied 
					//to secure the required indices.
					var dirtyParameters = new List<string>();
					foreach (IParameter parameter in workingCopy.ParameterAccess.AllParameters)
					{
						if (parameter.IsDirty)
						{
							dirtyParameters.Add(parameter.Id);
						}
					}

					// Copies with no dirty parameters cause no device traffic.
					if (dirtyParameters.Count > 0)
					{
						WriteParametersToDevice(dirtyParameters, workingCopy);
					}
				}
				else
				{
					//Discard all changes
					workingCopy.UndoChanges();
				}
			}

			return new ApplyChangesResponse();
		}

		/// <summary>
		/// Has no initialized check, since this is the message that sets the mode; sending it again
		/// switches the mode and culture for later requests.
		/// </summary>
		protected virtual DtmResponseMessage HandleInitializeDtmUiRequest(InitializeDtmUiRequest initializeDtmUiRequest)
		{
			_operationMode = initializeDtmUiRequest.OperationMode;
			// An unknown culture name makes the CultureInfo constructor throw; _operationMode is
			// already set by then.
			CurrentUiCulture = new CultureInfo(initializeDtmUiRequest.CultureName);

			var responseMessage = new InitializeDtmUiResponse();

			//Fill with device type related data
			ITypeConfiguration typeConfiguration = DeviceModel.DtmComponent.RuntimeInformation.GetDeviceType(DeviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType);
			responseMessage.DeviceName = typeConfiguration.Identity.Name;
			responseMessage.DtmSpecificLine1 = typeConfiguration.Identity.Vendor;
			responseMessage.DtmSpecificLine2 = GetDeviceLabel();

			return responseMessage;
		}

		/// <summary>
		/// Returns the highest ParameterState among the listed parameters, using the enum ordering,
		/// with Normal when the list is empty or none is an OnlineParameter.
		/// </summary>
		protected virtual DtmResponseMessage HandleGetPageSummaryStateRequest(GetSummaryStateRequest request)
		{
			if (!_operationMode.HasValue)
			{
				return new ErrorResponse("The handler has not been initialized by sending a InitializeDtmUiRequestMessage.");
			}

			var responseMessage = new GetSummaryStateResponse();

			// This result is not null-checked, unlike the other handlers, so it relies on some
			// copy still being registered.
			IWorkingCopy workingCopy = GetWorkingCopy(request.PageId);
			ParameterState worstState = ParameterState.Normal;
			foreach (string parameterId in request.ParameterIds)
			{
				var parameter = workingCopy.ParameterAccess.GetParameter(parameterId) as OnlineParameter;
				if (parameter != null)
				{
					ParameterState state = parameter.GetState();
					if (state > worstState)
					{
						worstState = state;
					}
				}
			}
			responseMessage.SummaryState = worstState;

			return responseMessage;
		}

		/// <summary>
		/// Reads into a new working copy of the online dataset; every exception from the
		/// communication job is swallowed, so callers cannot tell whether the read succeeded.
		/// </summary>
		protected virtual void ReadParametersFromDevice(IEnumerable<string> parameterIds)
		{
			IWorkingCopy onlineWorkingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy();
			var communicationJob = new CommunicationJob(DeviceModel.BusMappingModel, DeviceModel.CommunicationProvider, onlineWorkingCopy, DeviceModel.DtmComponent, DtmOperationExecutionType.Synchronous);

			foreach (string parameterIdToRead in parameterIds)
			{
				communicationJob.AddReadRequest(new ParameterReadRequest { ParameterId = parameterIdToRead });
			}

			try
			{
				IAsyncResult result = communicationJob.BeginExecute(null, null, null);
				communicationJob.EndExecute(result);
			}
			catch (Exception)
			{
			}
		}

		protected virtual void ReadParametersFromDevice(IEnumerable<string> parameterIds, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
		{
			IWorkingCopy onlineWorkingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy();
			var communicationJob = new CommunicationJob(DeviceModel.BusMappingModel, DeviceModel.CommunicationProvider, onlineWorkingCopy, DeviceModel.DtmComponent, DtmOperationExecutionType.Synchronous);

			foreach (string parameterIdToRead in parameterIds)
			{
				communicationJob.AddReadRequest(new ParameterReadRequest { ParameterId = parameterIdToRead });
			}

			try
			{
				IAsyncResult result = communicationJob.BeginExecute(null, (progressinfo, asyncstate) => ReadDataJobProgress(progressinfo, asyncstate, progressCallback), null);
				communicationJob.EndExecute(result);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Forwards progress as a typed ProgressInfo with the same percent and message; null
		/// progress reports are dropped.
		/// </summary>
		void ReadDataJobProgress<T>(ProgressInfo progressinfo, object asyncstate, ProgressCallback<T> progressCallback)
		{
			if (progressinfo != null)
			{
				var progressInfoOfT = new ProgressInfo<T>(progressinfo.PercentComplete)
				{
					Message = progressinfo.Message, 
				};
				progressCallback(progressInfoOfT, asyncstate);
			}
		}

		/// <summary>
		/// Falls back to the Guid.Empty copy for unknown pages, so a non-null result does not prove
		/// that the page was registered. Returns null only after Unregister.
		/// </summary>
		protected IWorkingCopy GetWorkingCopy(Guid pageId)
		{
			IWorkingCopy workingCopy = null;
			if (_workingCopies.ContainsKey(pageId))
			{
				workingCopy = _workingCopies[pageId];
			}

			if (workingCopy == null)
			{
				if (_workingCopies.ContainsKey(Guid.Empty))
				{
					workingCopy = _workingCopies[Guid.Empty];
				}
			}

			return workingCopy;
		}
	}
}
