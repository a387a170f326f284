/*
 * Connects device-specific user interface pages to the business logic and relays device events
 * back to them. Each opened UI is registered under its invoke id with a message handler from the
 * factory and its function id. Incoming request batches are routed by invoke id to that handler
 * one at a time. Registering or unregistering re-evaluates the available functions through a
 * FunctionControllerBase, which asks OpenUiCheck whether a function already has an open UI.
 * Subscriptions to sync, parameter and connection events turn those events into UI function events
 * sent through the function controller.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ParameterExposure
{
	/// <summary>
	/// Class that handles communication to device specific user interfaces.
	/// </summary>
	internal class GwtUserInterfaceConnector : IUserInterfaceConnectorAsync
	{
		/// <summary>
		/// Read on each connection state change and compared with the cached value in
		/// _communicationState.
		/// </summary>
		private readonly Func<CommunicationState> _communicationStateGetter;

		/// <summary>
		/// Maps each open UI's invoke id to its function id and message handler; being concurrent
		/// lets registration, removal and routing run from different threads.
		/// </summary>
		private readonly ConcurrentDictionary<Guid, Tuple<int, IUiMessageHandler>> _openUserInterfaces = new ConcurrentDictionary<Guid, Tuple<int, IUiMessageHandler>>();

		private readonly Cynorix.Dtm.CommonComponent.Contract.IFunctionController _functionController;

		private readonly IDtmLogger _logger;

		private readonly IUiMessageHandlerFactory _messageHandlerFactory;

		private readonly FunctionControllerBase _dtmFunctionController;

		/// <summary>
		/// Starts as Uninitialized, so the first real state reported after construction counts as a
		/// change and is announced.
		/// </summary>
		private CommunicationState _communicationState = CommunicationState.Uninitialized;

		/// <summary>
		/// Initializes a new instance of the <see cref="GwtUserInterfaceConnector"/> class.
		/// </summary>
		/// <param name="eventAggregator">The event aggregator to be used.</param>
		/// <param name="syncService">The sync service.</param>
		/// <param name="communicationStateGetter">A function to get the current communication state</param>
		/// <param name="messageHandlerFactory">The factory to create new message handler.</param>
		/// <param name="functionController">The function controller.</param>
		/// <param name="logger">The dtm logger.</param>
		/// <param name="deviceModelDefinition">The device model definition.</param>
		/// <param name="userLevel">The current device user level.</param>
		public GwtUserInterfaceConnector(IEventAggregator eventAggregator, ISyncServiceAsync syncService, Func<CommunicationState> communicationStateGetter, IUiMessageHandlerFactory messageHandlerFactory, Cynorix.Dtm.CommonComponent.Contract.IFunctionController functionController, IDtmLogger logger, IDeviceModelDefinition deviceModelDefinition, Fdt.UserInfo.UserLevel userLevel)
		{
			// Hint: updated user level requires a new instance
			_dtmFunctionController = new FunctionControllerBase(functionController, OpenUiCheck, deviceModelDefinition, communicationStateGetter, eventAggregator, userLevel);
			// OpenUiCheck is handed to _dtmFunctionController in the line above, so that
			// controller reads _openUserInterfaces through this callback.
			_communicationStateGetter = communicationStateGetter;
			_functionController = functionController;
			_logger = logger;
			_messageHandlerFactory = messageHandlerFactory;

			// The type list is built once and the same list is returned on every read.
			KnownMessageTypes = GetKnownMessageTypes();

			// No unsubscription appears in this class, so these handlers keep firing for as long
			// as the sources raise the events.
			syncService.DatasetsSynced += HandleDatasetsSynced;
			eventAggregator.ParameterChanged += HandleParameterChanged;
			eventAggregator.ConnectionStateChanged += HandleConnectionStateChanged;
		}

		/// <inheritdoc />
		public IEnumerable<Type> KnownMessageTypes { get; }

		/// <inheritdoc />
		public void UpdateFunctions()
		{
			_dtmFunctionController.UpdateFunctions();
		}

		/// <inheritdoc />
		public async Task<IEnumerable<DtmResponseMessage>> ProcessMessagesAsync(IEnumerable<DtmRequestMessage> requestMessages, IProgress<Fdt.ProgressInfo<Fdt.FdtList<DtmResponseMessage>>> progress, CancellationToken cancellationToken)
		{
			var responseList = new List<DtmResponseMessage>();
			foreach (var requestMessage in requestMessages)
			{
				// Requests are awaited one after another, so responses come back in request order
				// and a slow handler delays every request after it in the batch.
				var response = await ProcessMessageAsync(requestMessage, cancellationToken).ConfigureAwait(false);
				responseList.Add(response);
			}

			return responseList;
		}

		/// <inheritdoc />
		public void RegisterUserInterface(int functionId, Guid invokeId)
		{
			var messageHandler = _messageHandlerFactory.CreateUiMessageHandler(functionId, invokeId);

			// Assigning through the indexer replaces any entry already stored under the same
			// invoke id rather than throwing.
			_openUserInterfaces[invokeId] = new Tuple<int, IUiMessageHandler>(functionId, messageHandler);

			// Runs after the entry is stored, so OpenUiCheck already reports this function as open
			// when the functions are recomputed.
			UpdateFunctions();
		}

		/// <inheritdoc />
		public void UnregisterUserInterface(Guid invokeId)
		{
			// An invoke id that was never registered, or was already removed, raises an FDT
			// operation failure and leaves the functions unchanged.
			if (!_openUserInterfaces.TryRemove(invokeId, out var result))
			{
				throw new Fdt.FdtOperationFailedException("Unknown invoke id.");
			}

			var handler = result.Item2;

			// A failing handler is only logged, so the UI stays removed and the functions are
			// still recomputed.
			try
			{
				handler.Unregister();
			}
			catch (Exception ex)
			{
				_logger.LogError(this, ex, "Exception while unregistering UI in Business Logic.");
			}

			UpdateFunctions();
		}

		private static IEnumerable<Type> GetKnownMessageTypes() => new List<Type>
		{
			typeof(ErrorResponse),
			typeof(GetControlDataRequest),
			typeof(GetControlDataResponse),
			typeof(SetControlDataRequest),
			typeof(SetControlDataResponse),
			typeof(ApplyChangesRequest),
			typeof(ApplyChangesResponse),
			typeof(CyclicUpdateRequest),
			typeof(CyclicUpdateResponse),
			typeof(OnlineParametersChangedEventData),
			typeof(UnregisterPageRequest),
			typeof(UnregisterPageResponse),
			typeof(ChangeCultureRequest),
			typeof(ChangeCultureResponse),
			typeof(InitializeUploadRequest),
			typeof(InitializeUploadResponse),
			typeof(OfflineDataUpdateMessage),
			typeof(GetSyncStateRequest),
			typeof(GetSyncStateResponse),
			typeof(SyncStateChangedMessage),
			typeof(SyncDtmAndDeviceDataRequest),
			typeof(SyncDtmAndDeviceDataResponse),
			typeof(LockDataRequestMessage),
			typeof(LockDataResponseMessage),
			typeof(CommunicationStateChangedEventMessage),
			typeof(LockStateChangedEventMessage),
			typeof(InvokeCommandRequest),
			typeof(InvokeCommandResponse),
			typeof(InitOnlineUiRequest),
			typeof(InitOnlineUiResponse),
			typeof(IdentificationDataUpdateEventMessage),
			typeof(GeneralResponse),
			typeof(ReadStationConfigurationRequest),
			typeof(ReadStationConfigurationResponse),
			typeof(UpdateStationConfigurationRequest),
			typeof(UpdateStationConfigurationResponse),
			typeof(DiagnosisInitRequest),
			typeof(DiagnosisInitResponse),
			typeof(DiagnosisUpdateEventMessage),
			typeof(RestoreFactoryDefaultsRequest),
			typeof(RestoreFactoryDefaultsResponse),
			typeof(FirmwareUpdateRequest),
			typeof(FirmwareUpdateResponse),
			typeof(LocalizationRequest),
			typeof(DebugEventMessage)
		};

		private async Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage requestMessage, CancellationToken cancellationToken)
		{
			// The cast and the dictionary lookup sit outside the try, so a request that is not a
			// RequestBase or has an unregistered invoke id throws instead of producing an
			// ErrorResponse.
			var baseMessage = (RequestBase)requestMessage;
			var messageHandler = _openUserInterfaces[baseMessage.InvokeId].Item2;

			try
			{
				return await messageHandler.ProcessMessageAsync(baseMessage, cancellationToken).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				_logger.LogError(this, ex, "An exception occured while processing a DtmRequestMessage.");
				// Handler exceptions become an ErrorResponse carrying the exception message, so a
				// single failing request does not stop the rest of the batch.
				return new ErrorResponse(string.Format("An exception occured while processing the request: {0}", ex.Message));
			}
		}

		private bool OpenUiCheck(int functionId)
		{
			// Counts any open UI with that function id; with two UIs open for function 5,
			// unregistering one still returns true.
			return _openUserInterfaces.Values.Any(tuple => tuple.Item1 == functionId);
		}

		private void HandleConnectionStateChanged(object sender, EventArgs e)
		{
			var oldState = _communicationState;

			_communicationState = _communicationStateGetter.Invoke();

			// A change to Uninitialized updates the cached state but sends no event, and repeated
			// reports of the same state are also suppressed.
			if (oldState != _communicationState && _communicationState != CommunicationState.Uninitialized)
			{
				_functionController.SendUiFunctionEvent(new CommunicationStateChangedEventMessage(_communicationState));
			}
		}

		private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
		{
			// Only an offline data source produces the offline update; every other source is
			// reported as an online parameter change.
			if (e.DataSource == DataSource.Offline)
			{
				_functionController.SendUiFunctionEvent(new OfflineDataUpdateMessage());
			}
			else
			{
				_functionController.SendUiFunctionEvent(new OnlineParametersChangedEventData());
			}
		}

		private void HandleDatasetsSynced(object sender, EventArgs e)
		{
			_functionController.SendUiFunctionEvent(new SyncStateChangedMessage());
		}
	}
}
