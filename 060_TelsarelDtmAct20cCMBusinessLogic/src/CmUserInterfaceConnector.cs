/*
 * Connects the DTM's user interface pages to business-logic message handlers and sends device and
 * dataset events back to those pages. Each registered page is stored under its invoke id, together
 * with the function id it was opened for and a handler from the factory. Incoming request batches
 * are routed to that handler one request at a time. Registering or unregistering a page asks the
 * function controller to refresh the function list, and the controller can query open pages
 * through OpenUiCheck. The handlers wired up in the constructor turn parameter, sync and
 * connection events into UI function events.
 */
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using static Fdt.UserInfo;
using SydaRio.DtmManager;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.ParameterExposure;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telsarel.Dtm.Act20cCM.Shared;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Telsarel.Dtm.Common.BusinessLogic;
using IFunctionController = Cynorix.Dtm.CommonComponent.Contract.IFunctionController;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    internal class CmUserInterfaceConnector : IUserInterfaceConnectorAsync
    {
        private readonly Func<CommunicationState> _communicationStateGetter;

        /// <summary>
        /// Maps each page's invoke id to the function id it was opened for and its handler. An
        /// entry exists from RegisterUserInterface until UnregisterUserInterface. A
        /// ConcurrentDictionary lets lookups and the OpenUiCheck enumeration run while entries are
        /// added or removed.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, Tuple<int, IUiMessageHandler>> _openUserInterfaces =
            new ConcurrentDictionary<Guid, Tuple<int, IUiMessageHandler>>();

        private readonly IFunctionController _functionController;
        private readonly IDtmLogger _logger;
        private readonly IUiMessageHandlerFactory _messageHandlerFactory;
        private readonly FunctionControllerBase _dtmFunctionController;


        /// <summary>
        /// Holds the last state seen by HandleConnectionStateChanged. Because it starts at
        /// Disturbed, the first change to any other state is reported.
        /// </summary>
        private CommunicationState _communicationState = CommunicationState.Disturbed;


        /// <summary>
        /// Built once per instance by GetKnownMessageTypes when the object is created.
        /// </summary>
        public IEnumerable<Type> KnownMessageTypes { get; } = GetKnownMessageTypes();

        public CmUserInterfaceConnector(IEventAggregator eventAggregator,
            ISyncServiceAsync syncService,
            Func<CommunicationState> communicationStateGetter,
            IUiMessageHandlerFactory messageHandlerFactory,
            IFunctionController functionController,
            IDtmLogger logger,
            IDeviceModelDefinition deviceModelDefinition,
            UserLevel userLevel)
        {
            // OpenUiCheck is passed in as a callback so the function controller can ask whether a
            // page for a given function id is open.
            _dtmFunctionController = new FunctionControllerBase(functionController, OpenUiCheck, deviceModelDefinition, communicationStateGetter, eventAggregator, userLevel);
            _communicationStateGetter = communicationStateGetter;
            _functionController = functionController;
            _logger = logger;
            _messageHandlerFactory = messageHandlerFactory;

            // These subscriptions are what invoke the three private handlers at the end of the
            // class.
            syncService.DatasetsSynced += HandleDatasetsSynced;
            eventAggregator.ParameterChanged += HandleParameterChanged;
            eventAggregator.ConnectionStateChanged += HandleConnectionStateChanged;
        }

        /// <summary>
        /// Requests are awaited strictly in sequence, and the responses come back in request order.
        /// If a registered page's request fails, it yields an ErrorResponse in its slot instead of
        /// stopping the batch. An empty input returns an empty list.
        /// </summary>
        public async Task<IEnumerable<DtmResponseMessage>> ProcessMessagesAsync(IEnumerable<DtmRequestMessage> requestMessages, IProgress<ProgressInfo<FdtList<DtmResponseMessage>>> progress, CancellationToken cancellationToken)
        {
            var responseList = new List<DtmResponseMessage>();

            foreach (var message in requestMessages)
            {
                responseList.Add(await ProcessMessageAsync(message, cancellationToken).ConfigureAwait(false));
            }

            return responseList;
        }

        public void RegisterUserInterface(int functionId, Guid invokeId)
        {
            // A separate handler is created for each page, so two pages for the same function get
            // separate handlers.
            var messageHandler = _messageHandlerFactory.CreateUiMessageHandler(functionId, invokeId);

            // This is an indexer assignment, so reusing an invoke id replaces the earlier entry
            // instead of failing.
            _openUserInterfaces[invokeId] = new Tuple<int, IUiMessageHandler>(functionId, messageHandler);

            // Runs after the entry is stored, so OpenUiCheck already sees the new page.
            UpdateFunctions();
        }

        public void UnregisterUserInterface(Guid invokeId)
        {
            // Removal comes first. An invoke id that was never registered, or was already removed,
            // raises FdtOperationFailedException and leaves the function list unchanged.
            if (!_openUserInterfaces.TryRemove(invokeId, out Tuple<int, IUiMessageHandler> tuple))
            {
                throw new FdtOperationFailedException("Unknown invoke id.");
            }

            var messageHandler = tuple.Item2;

            // A failure in the handler's own cleanup is logged and swallowed, so the entry stays
            // removed and the function list is still refreshed.
            try
            {
                messageHandler.Unregister();
            }
            catch (Exception exception)
            {
                _logger.LogError(this, exception, "Exception while unregistering UI in Business Logic.");
            }

            UpdateFunctions();
        }

        public void UpdateFunctions()
        {
            _dtmFunctionController.UpdateFunctions();
        }

        /// <summary>
        /// Lists each message type this connector exchanges with the UI, grouped under comments
        /// naming the namespace each type comes from. A type not listed here is not part of
        /// KnownMessageTypes.
        /// </summary>
        private static IEnumerable<Type> GetKnownMessageTypes()
        {
            return new List<Type>
            {
                //SydaRio.DtmManager.DtmUiMessages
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
                //Telsarel.Dtm.Common.BusinessLogic.Messages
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
                //Telsarel.Dtm.Act20cCM.Shared
                typeof(UiTransactionRequest),
                typeof(UiTransactionResponse),
                //Telsarel.Dtm.Act20cCM.Shared.Messages
                typeof(CmDiagnosisInitRequest),
                typeof(CmDiagnosisInitResponse),
                typeof(CmDiagnosisUpdateEventMessage),
                typeof(ObserveUpdateEventMessage),
                typeof(InitObserveUiRequest),
                typeof(InitObserveUiResponse),
                typeof(CmResetConditionMonitoringDataRequest),
                typeof(CmResetConditionMonitoringDataResponse),
                typeof(SimulationInitRequest),
                typeof(SimulationInitRequest),
                typeof(SimulationFunctionRequest),
                typeof(SimulationFunctionResponse),
                typeof(SimulationUpdateMessage),
                typeof(DeactivateSimulationRequest),
            };
        }

        /// <summary>
        /// Returns true when at least one registered page was opened for functionId, and false when
        /// no pages are open. Example: with pages open for functions 3 and 5, OpenUiCheck(5) is
        /// true and OpenUiCheck(4) is false.
        /// </summary>
        private bool OpenUiCheck(int functionId)
        {
            return _openUserInterfaces.Values.Any(tuple => tuple.Item1 == functionId);
        }

        private async Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage requestMessage, CancellationToken cancellationToken)
        {
            // The cast throws InvalidCastException for a message not derived from RequestBase. The
            // cast and the lookup below sit outside the try, so these failures propagate to the
            // caller instead of becoming an ErrorResponse.
            var request = (RequestBase)requestMessage;

            // Finds the page that sent the request by its invoke id. An unknown id makes the
            // ConcurrentDictionary indexer throw KeyNotFoundException.
            var messageHandler = _openUserInterfaces[request.InvokeId].Item2;

            try
            {
                return await messageHandler.ProcessMessageAsync(request, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                // Any exception from the handler, including OperationCanceledException, is logged
                // and returned to the page as an ErrorResponse that carries the exception message.
                _logger.LogError(this, exception, "An exception occured while processing a DtmRequestMessage.");

                return new ErrorResponse($"An exception occured while processing the request: {exception.Message}");
            }
        }

        private void HandleConnectionStateChanged(object sender, EventArgs e)
        {
            // Re-reads the live state from the getter instead of using the event arguments, then
            // compares it with the cached value.
            var oldState = _communicationState;
            _communicationState = _communicationStateGetter.Invoke();

            // Example: a change from Disturbed to another state X sends an event. Going from X
            // back to Disturbed only updates the cache, and a later change from Disturbed to X
            // sends again. A repeated X to X sends nothing.
            if (oldState != _communicationState && _communicationState != CommunicationState.Disturbed)
            {
                _functionController.SendUiFunctionEvent(new CommunicationStateChangedEventMessage(_communicationState));
            }
        }

        private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            // Changes from the offline source produce an offline data update, and every other data
            // source is treated as online.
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
            // Every dataset sync is forwarded as a SyncStateChangedMessage built with no
            // arguments, without checking which datasets were synced.
            _functionController.SendUiFunctionEvent(new SyncStateChangedMessage());
        }
    }
}
