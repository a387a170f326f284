/*
 * Backs one page of a DTM user interface: it holds the page's control view models, keeps page-wide
 * flags derived from their states, and exchanges request and response messages with the business
 * logic, keyed by the page id. Initialize must run first, since almost every member reaches
 * through DtmUiViewModel for the invoke id, messaging, operation controller, culture and
 * translators. Outgoing requests go through SendRequestMessages, which marks an operation started
 * and sends the batch asynchronously. The response handler is then run inside a user-interface
 * thread operation, and the operation is marked ended there. Control events drive the rest: state
 * changes recompute the flags, edits trigger per-control synchronization, and culture changes
 * re-read all control data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Globalization;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.ParameterExposure;
using SydaRio.DtmManager.Globalization;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    /// <summary>
    /// Acts as IResourceProvider for its own controls: each control added to ControlData gets this
    /// page as its ResourceProvider, and every translation call is passed on to DtmUiViewModel.
    /// </summary>
    public class PageViewModel : ViewModelElement, IResourceProvider
    {
        /// <summary>
        /// Holds whichever was set last: the highest integer-valued State among the parameter
        /// controls, or the summary state from a GetSummaryStateResponse.
        /// </summary>
        private ParameterState _parameterSummaryState;
        /// <summary>
        /// True while at least one parameter control's State is exactly Modified; recomputed by
        /// RefreshModifiedState.
        /// </summary>
        private Boolean _isModified;
        /// <summary>
        /// True while at least one parameter control's State is exactly Invalid; recomputed by
        /// RefreshInvalidState.
        /// </summary>
        private Boolean _hasInvalidValue;
        /// <summary>
        /// Culture last pushed to the controls; PageControlLoaded compares against it to catch a
        /// change made while the page was unloaded and not listening for the event.
        /// </summary>
        private CultureInfo _currentCulture;

        public void RunOnUiThread(Action<DtmOperationContext> actionToRun)
        {
            RunOnUiThread(actionToRun, null, null);
        }

        public void RunOnUiThread(Action<DtmOperationContext> actionToRun, AsyncCallback callback)
        {
            RunOnUiThread(actionToRun, callback, null);
        }

        /// <summary>
        /// Wraps the action in a DtmOperation whose id is a fresh GUID string and starts it in the
        /// fixed group as a synchronous operation of user-interface thread type; callback and
        /// asyncState are handed to the operation unchanged. The shorter overloads pass null for
        /// both, or for the state only.
        /// </summary>
        public void RunOnUiThread(Action<DtmOperationContext> actionToRun, AsyncCallback callback, Object asyncState)
        {
            var operation = new DtmOperation(Guid.NewGuid().ToString(), actionToRun, callback, asyncState);
            this.DtmUiViewModel.UserInterfaceFunctionComponent.DtmOperation.Start(
             "UiThreadOperationGroup", operation, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.UserInterface);
        }


        #region Public Propeties

        /// <summary>
        /// Set only by Initialize and null before it, so GetInvokeId, the messaging helpers and the
        /// IResourceProvider members need Initialize to have run first.
        /// </summary>
        public DtmUiViewModel DtmUiViewModel { get; private set; }

        public ObservableCollection<ControlViewModel> ControlData { get; private set; }

        public Guid PageId { get; private set; }

        public ParameterState ParameterSummaryState
        {
            get { return this._parameterSummaryState; }
            set
            {
                // Passes the same name string that PropertyNames.ParameterSummaryState holds; the
                // IsModified and HasInvalidValue setters follow the same pattern.
                this.SetProperty(ref this._parameterSummaryState, value, "ParameterSummaryState");
            }
        }

        public Boolean IsModified
        {
            get { return this._isModified; }
            set
            {
                this.SetProperty(ref this._isModified, value, "IsModified");
            }
        }

        public Boolean HasInvalidValue
        {
            get { return this._hasInvalidValue; }
            set
            {
                this.SetProperty(ref this._hasInvalidValue, value, "HasInvalidValue");
            }
        }

        public Boolean IsInitialized { get; private set; }

        #endregion

        #region ctors

        /// <summary>
        /// Subscribes to CollectionChanged before any control exists, so every control added
        /// afterwards, including those from CreateControlData, gets wired to this page.
        /// </summary>
        public PageViewModel(Guid pageId)
        {
            this.PageId = pageId;
            this.ControlData = new ObservableCollection<ControlViewModel>(new ObservableCollection<ControlViewModel>());
            this.ControlData.CollectionChanged += HandleControlDataCollectionChanged;
            this.IsInitialized = false;
        }

        /// <summary>
        /// Gives the page a random id; that id goes into every request, so each page built this way
        /// has its own id in the requests it sends.
        /// </summary>
        public PageViewModel()
            : this(Guid.NewGuid())
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Order matters: the view model must be set before CreateControlData and the culture step,
        /// which read it; controls must exist before InitializeCurrentCulture pushes the culture to
        /// them; RegisterPage needs the invoke id; CustomInitialize runs last, after the
        /// registration request has been sent. IsInitialized turns true before controls are
        /// created.
        /// </summary>
        public void Initialize(DtmUiViewModel dtmUiViewModel)
        {
            this.DtmUiViewModel = dtmUiViewModel;
            this.IsInitialized = true;
            CreateControlData();
            InitializeCurrentCulture();
            RegisterPage();
            CustomInitialize();
        }

        /// <summary>
        /// ChangeCurrentCulture re-reads data only if the culture differs from the cached one,
        /// which covers a switch made while the page was unloaded; the handler is registered
        /// afterwards so later switches are seen as they happen.
        /// </summary>
        public virtual void PageControlLoaded()
        {
            ChangeCurrentCulture();
            RegisterCurrentCultureChangedEventHandler();
        }

        /// <summary>
        /// In PageOrientedBlockMode, leaving the page sends every edited value followed by an
        /// ApplyChangesRequest with Apply set to false; in other modes nothing is sent here.
        /// </summary>
        public virtual void PageControlUnloaded()
        {
            UnRegisterCurrentCultureChangedEventHandler();
            if (this.DtmUiViewModel.OperationMode == OperationMode.PageOrientedBlockMode) { ApplyAllChanges(false); }
        }

        /// <summary>
        /// Returns a new list of the ids in ControlData order; an empty page gives an empty list,
        /// which is then put as is into the read and summary requests.
        /// </summary>
        public IList<String> GetControlDataIds()
        {
            return this.ControlData.Select((controlViewModel) =>
            {
                return controlViewModel.Id;
            }).ToList();
        }


        #endregion

        #region Protected Properties

        /// <summary>
        /// Every request built in this class is stamped with this invoke id taken from the shared
        /// DtmUiViewModel.
        /// </summary>
        protected Guid GetInvokeId()
        {
            return this.DtmUiViewModel.InvokeId;
        }

        #endregion

        #region Protected Functions

        /// <summary>
        /// Hook for subclasses, called at the end of Initialize after the registration request has
        /// been sent.
        /// </summary>
        protected virtual void CustomInitialize()
        {
        }

        /// <summary>
        /// Subclasses fill ControlData here; each added item goes through the CollectionChanged
        /// wiring set up in the constructor.
        /// </summary>
        protected virtual void CreateControlData()
        { }

        /// <summary>
        /// Matches each dictionary key against control ids and updates the first control with that
        /// id; keys with no control are skipped. Any exception is logged and swallowed, and if it
        /// is thrown inside the loop, the summary state is not recomputed.
        /// </summary>
        public virtual void UpdateControlData(Dictionary<String, ParameterUiInfo> parameterUiInfos)
        {
            try
            {
                foreach (var parameterInfo in parameterUiInfos)
                {
                    var viewModel = this.ControlData.FirstOrDefault(it => it.Id == parameterInfo.Key);
                    if (viewModel != null)
                        viewModel.Update(parameterInfo.Value);
                }

                this.RefreshParameterSummaryState();
            }
            catch (Exception exc)
            {
                this.LogException("Update Control Data", exc);
            }
        }

        /// <summary>
        /// Returns null when no control has the id or when the first control with that id is not a
        /// T.
        /// </summary>
        protected T GetControlById<T>(string id) where T : ControlViewModel
        {
            return this.ControlData.FirstOrDefault(it => it.Id == id) as T;
        }

        /// <summary>
        /// Checks each link to the logger for null, so calls made before Initialize or without a
        /// logger are dropped quietly; entries are tagged with the runtime type name, so subclasses
        /// log under their own name.
        /// </summary>
        protected virtual void LogException(String classification, Exception exception)
        {
            if (this.DtmUiViewModel != null &&
                DtmUiViewModel.UserInterfaceFunctionComponent != null &&
                this.DtmUiViewModel.UserInterfaceFunctionComponent.Logger != null)
            {
                this.DtmUiViewModel.UserInterfaceFunctionComponent.Logger.LogError(this.GetType().Name, exception, exception.Message);
            }
        }

        protected virtual void LogError(String errorMessage)
        {
            if (this.DtmUiViewModel != null &&
                DtmUiViewModel.UserInterfaceFunctionComponent != null &&
                this.DtmUiViewModel.UserInterfaceFunctionComponent.Logger != null)
            {
                this.DtmUiViewModel.UserInterfaceFunctionComponent.Logger.LogError(this.GetType().Name, errorMessage);
            }
        }

        /// <summary>
        /// Uses the same matching as UpdateControlData, but by each info's own Id; a null event is
        /// ignored, and errors are logged, not thrown.
        /// </summary>
        protected virtual void HandleControlDataChangedEvent(OnlineParametersChangedEventData eventData)
        {
            if (eventData == null) { return; }

            try
            {
                foreach (var parameterUiInfo in eventData.ParameterUiInfos)
                {
                    var viewModel = this.ControlData.FirstOrDefault(it => it.Id == parameterUiInfo.Id);
                    if (viewModel != null)
                    {
                        viewModel.Update(parameterUiInfo);
                    }
                }

                this.RefreshParameterSummaryState();
            }
            catch (Exception exc) { LogException("HandleControlDataChangedEvent", exc); }
        }

        /// <summary>
        /// Only a change of the State property recomputes the three page flags; each recomputation
        /// walks all controls, so a page of n controls makes up to three passes over n per state
        /// change.
        /// </summary>
        void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "State")
            {
                this.RefreshParameterSummaryState();
                this.RefreshInvalidState();
                this.RefreshModifiedState();
            }
        }

        /// <summary>
        /// Takes the maximum by the enum's integer value, starting from Normal. For parameter
        /// controls whose states cast to 1 and 3, the result is the state that casts to 3.
        /// Non-parameter controls are skipped, and an empty page, or one whose states all cast at
        /// or below Normal, yields Normal.
        /// </summary>
        protected virtual void RefreshParameterSummaryState()
        {
            var state = ParameterState.Normal;
            foreach (var controlViewModel in ControlData)
            {
                var parameterControlViewModel = controlViewModel as ParameterControlViewModel;
                if (parameterControlViewModel != null && (Int32)parameterControlViewModel.State > (Int32)state)
                    state = parameterControlViewModel.State;
            }

            this.ParameterSummaryState = state;
        }

        /// <summary>
        /// Unlike the summary, this tests for exactly Modified and stops at the first match,
        /// leaving false when no parameter control is in that state.
        /// </summary>
        protected virtual void RefreshModifiedState()
        {
            bool isModified = false;
            foreach (var controlViewModel in ControlData)
            {
                var parameterControlViewModel = controlViewModel as ParameterControlViewModel;
                if (parameterControlViewModel != null && parameterControlViewModel.State == ParameterState.Modified)
                {
                    isModified = true;
                    break;
                }
            }

            this.IsModified = isModified;
        }

        /// <summary>
        /// Exact-match test for Invalid that stops at the first hit; non-parameter controls are
        /// never counted.
        /// </summary>
        protected virtual void RefreshInvalidState()
        {
            bool hasInvalidValue = false;
            foreach (var controlViewModel in this.ControlData)
            {
                var parameterControlViewModel = controlViewModel as ParameterControlViewModel;
                if (parameterControlViewModel != null && parameterControlViewModel.State == ParameterState.Invalid)
                {
                    hasInvalidValue = true;
                    break;
                }
            }

            this.HasInvalidValue = hasInvalidValue;
        }

        /// <summary>
        /// Same controller that RunOnUiThread uses; the response paths below start their
        /// user-interface operations through it.
        /// </summary>
        protected IDtmOperationController GetOperationController()
        {
            return this.DtmUiViewModel.UserInterfaceFunctionComponent.DtmOperation;
        }

        /// <summary>
        /// For Add, each item takes this page as its ResourceProvider and reports property changes;
        /// parameter controls also report sync-state, edit-start and edit-finish events. For
        /// Remove, the PropertyChanged and ControlSyncStateChanged subscriptions are taken off.
        /// Other collection actions are not acted on.
        /// </summary>
        void HandleControlDataCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var controlViewModel in args.NewItems)
                {
                    var viewModel = controlViewModel as ControlViewModel;
                    if (viewModel != null)
                    {
                        viewModel.ResourceProvider = this;
                        viewModel.PropertyChanged += HandleViewModelPropertyChanged;
                    }

                    var pControlViewModel = controlViewModel as ParameterControlViewModel;
                    if (pControlViewModel != null)
                    {
                        pControlViewModel.ControlSyncStateChanged += HandleControlSyncStateChanged;
                        pControlViewModel.EditStarted += HandleControlEditStarted;
                        pControlViewModel.EditFinished += HandleControlEditFinished;
                    }
                }
            }

            if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                foreach (var controlViewModel in args.OldItems)
                {
                    var viewModel = controlViewModel as ControlViewModel;
                    if (viewModel != null) { viewModel.PropertyChanged -= HandleViewModelPropertyChanged; }

                    var pControlViewModel = controlViewModel as ParameterControlViewModel;
                    if (pControlViewModel != null) { pControlViewModel.ControlSyncStateChanged -= HandleControlSyncStateChanged; }
                }
            }
        }

        private void InitializeCurrentCulture()
        {
            this.UpdateCurrentCulture();
        }

        /// <summary>
        /// Calls Equals on DtmUiViewModel.CurrentCulture, so that value must be non-null. When it
        /// differs from the cache, the cache and every control are updated, and all control data is
        /// re-read from the data set.
        /// </summary>
        private void ChangeCurrentCulture()
        {
            if (!this.DtmUiViewModel.CurrentCulture.Equals(_currentCulture))
            {
                UpdateCurrentCulture();
                this.RefreshControlData(DataSource.FromDataSet);
            }
        }

        /// <summary>
        /// Caches the culture first, then copies it to each control now in ControlData; controls
        /// added later keep their own culture until the next call.
        /// </summary>
        private void UpdateCurrentCulture()
        {
            this._currentCulture = this.DtmUiViewModel.CurrentCulture;
            foreach (var controlViewModel in this.ControlData)
            {
                controlViewModel.CurrentCulture = this._currentCulture;
            }
        }

        private void RegisterCurrentCultureChangedEventHandler()
        {
            this.DtmUiViewModel.CurrentCultureChanged += HandleCurrentCultureChanged;
        }

        private void UnRegisterCurrentCultureChangedEventHandler()
        {
            this.DtmUiViewModel.CurrentCultureChanged -= HandleCurrentCultureChanged;
        }

        /// <summary>
        /// Unlike ChangeCurrentCulture, there is no equality check: each event updates all controls
        /// and sends a fresh read request.
        /// </summary>
        protected virtual void HandleCurrentCultureChanged(object sender, EventArgs e)
        {
            this.UpdateCurrentCulture();
            this.RefreshControlData(DataSource.FromDataSet);
        }

        /// <summary>
        /// Builds a token bound to the default translator, reached through the explicit
        /// IResourceProvider implementation and so through DtmUiViewModel.
        /// </summary>
        protected GuiResourceToken T(String token)
        {
            return new GuiResourceToken(((IResourceProvider)this).GetDefaultTranslator(), token);
        }

        /// <summary>
        /// Same as above, but bound to the translator of the named resource module.
        /// </summary>
        protected GuiResourceToken T(String token, String resourceModule)
        {
            return new GuiResourceToken(((IResourceProvider)this).GetTranslator(resourceModule), token);
        }

        /// <summary>
        /// Builds a token from the constant alone, with no translator attached.
        /// </summary>
        protected GuiResourceToken C(String constant)
        {
            return new GuiResourceToken(constant);
        }

        #endregion

        #region Implementation of IResourceProvider

        IResourceTranslator IResourceProvider.GetDefaultTranslator()
        {
            return DtmUiViewModel.GetDefaultTranslator();
        }

        IResourceTranslator IResourceProvider.GetTranslator(String resourceModule)
        {
            return DtmUiViewModel.GetTranslator(resourceModule);
        }

        String IResourceProvider.TranslateToken(ResourceToken token)
        {
            return DtmUiViewModel.TranslateToken(token);
        }

        String IResourceProvider.TranslateToken(ResourceToken token, CultureInfo culture)
        {
            return DtmUiViewModel.TranslateToken(token, culture);
        }

        #endregion

        #region Messaging

        protected IDtmUiMessaging GetDtmUiMessaging()
        {
            return this.DtmUiViewModel.UserInterfaceFunctionComponent.DtmUiMessaging;
        }

        /// <summary>
        /// OperationStarted is matched by the OperationEnded in the finally of the list-based
        /// SendMessagesCallback, which is reached both on normal completion and when ending the
        /// send fails. Responses go through DefaultMessageHandler, and the returned result is what
        /// the cancellable variant registers.
        /// </summary>
        protected virtual IAsyncResult SendRequestMessages(FdtList<DtmRequestMessage> requests)
        {
            this.DtmUiViewModel.OperationStarted();
            var asyncResult =
                GetDtmUiMessaging().BeginSendMessages(requests, null,
                    delegate(IAsyncResult ar)
                    {
                        this.SendMessagesCallback(ar, DefaultMessageHandler);
                    }, null);
            return asyncResult;
        }

        /// <summary>
        /// Like the overload above, but hands the responses to the given handler instead of
        /// DefaultMessageHandler.
        /// </summary>
        protected virtual IAsyncResult SendRequestMessages(FdtList<DtmRequestMessage> requests, Action<IEnumerable<DtmResponseMessage>> messageHandler)
        {
            this.DtmUiViewModel.OperationStarted();
            var asyncResult =
                GetDtmUiMessaging().BeginSendMessages(requests, null,
                    delegate(IAsyncResult ar)
                    {
                        this.SendMessagesCallback(ar, messageHandler);
                    }, null);
            return asyncResult;
        }

        /// <summary>
        /// Sends first, then adds the returned result to the cancellable list; the completion
        /// callback removes it again.
        /// </summary>
        protected virtual void SendCancellableRequestMessages(FdtList<DtmRequestMessage> requests)
        {
            var result = SendRequestMessages(requests);
            this.DtmUiViewModel.AddToCancellableUiRequestsList(result);
        }

        protected virtual void SendCancellableRequestMessages(FdtList<DtmRequestMessage> requests, Action<IEnumerable<DtmResponseMessage>> messageHandler)
        {
            var result = SendRequestMessages(requests, messageHandler);
            this.DtmUiViewModel.AddToCancellableUiRequestsList(result);
        }

        /// <summary>
        /// Runs when the asynchronous send completes. It takes the result off the cancellable list,
        /// collects the responses, and starts a synchronous user-interface operation that runs the
        /// handler. If any step throws, the error is logged and the handler is called here with an
        /// empty list, so OperationEnded is still reached on that path.
        /// </summary>
        void SendMessagesCallback(IAsyncResult asyncResult, Action<IEnumerable<DtmResponseMessage>> messageHandler)
        {
            try
            {
                this.DtmUiViewModel.RemoveFromCancellableUiRequestsList(asyncResult);
                var responses = GetDtmUiMessaging().EndSendMessages(asyncResult);

                // doing the last handling in gui thread event if operation type is Synchronous
                DtmOperation operation = new DtmOperation("HandleResponses", (context) =>
                {
                    SendMessagesCallback(responses, messageHandler);
                });

                GetOperationController().Start(operation, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.UserInterface);
            }
            catch (Exception exc)
            {
                LogException("SendMessagesCallback", exc);
                SendMessagesCallback(new List<DtmResponseMessage>(), messageHandler);
            }
        }

        /// <summary>
        /// Handler exceptions are logged rather than thrown, and the finally ends the operation
        /// begun in SendRequestMessages, whatever the handler does.
        /// </summary>
        void SendMessagesCallback(IEnumerable<DtmResponseMessage> responses, Action<IEnumerable<DtmResponseMessage>> messageHandler)
        {
            try
            {
                messageHandler(responses);
            }
            catch (Exception exc)
            {
                LogException("SendMessagesCallback", exc);
            }
            finally
            {
                this.DtmUiViewModel.OperationEnded();
            }
        }

        /// <summary>
        /// Processes responses in order with one ProcessMessage call each; an empty sequence does
        /// nothing.
        /// </summary>
        protected virtual void DefaultMessageHandler(IEnumerable<DtmResponseMessage> responses)
        {
            foreach (var response in responses)
            {
                ProcessMessage(response);
            }
        }

        /// <summary>
        /// Dispatches on runtime type: the first matching case handles the message and returns, an
        /// ErrorResponse only logs its description, and any other type is ignored. Exceptions are
        /// logged per message, so one failing response does not stop the next one.
        /// </summary>
        protected virtual void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            if (dtmResponseMessage == null) { return; }

            try
            {
                var controlDataResponse = dtmResponseMessage as GetControlDataResponse;
                if (controlDataResponse != null)
                {
                    this.HandleGetControlDataResponse(controlDataResponse);
                    return;
                }

                var summaryStateResponse = dtmResponseMessage as GetSummaryStateResponse;
                if (summaryStateResponse != null)
                {
                    this.HandleGetSummaryStateResponse(summaryStateResponse);
                    return;
                }

                var applyChangesResponse = dtmResponseMessage as ApplyChangesResponse;
                if (applyChangesResponse != null)
                {
                    this.HandleApplyChangesResponse(applyChangesResponse);
                    return;
                }

                var errorResponse = dtmResponseMessage as ErrorResponse;
                if (errorResponse != null)
                {
                    this.LogError(errorResponse.ErrorDescription);
                }
            }
            catch (Exception exc) { LogException("ProcessMessages", exc); }
        }

        /// <summary>
        /// After changes are applied, all controls are re-read from the data set rather than
        /// updated from the response itself.
        /// </summary>
        protected virtual void HandleApplyChangesResponse(ApplyChangesResponse applyChangesResponse)
        {
            this.RefreshControlData(DataSource.FromDataSet);
        }

        protected virtual void HandleGetControlDataResponse(GetControlDataResponse controlDataResponse)
        {
            this.UpdateControlData(controlDataResponse.ParameterInfos);
        }

        /// <summary>
        /// Overwrites the locally computed summary with the one the business logic reports; the
        /// next RefreshParameterSummaryState recomputes it from the controls again.
        /// </summary>
        protected virtual void HandleGetSummaryStateResponse(GetSummaryStateResponse summaryStateResponse)
        {
            var parameterSummaryState = summaryStateResponse.SummaryState;
            this.ParameterSummaryState = parameterSummaryState;
        }

        /// <summary>
        /// Each OfflineDataUpdateMessage in the batch sends its own full re-read, so a batch
        /// holding two of them sends two reads; other event types are skipped.
        /// </summary>
        internal protected virtual void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            foreach (var eventMessage in eventMessages)
            {
                var offlineDataUpdateMessage = eventMessage as OfflineDataUpdateMessage;
                if (offlineDataUpdateMessage != null)
                {
                    this.RefreshControlData(DataSource.FromDataSet);
                    continue;
                }
            }
        }

        #endregion

        #region Request Messages
        /// <summary>
        /// Collects one SetControlDataRequest, carrying the current value, for each parameter
        /// control whose SyncState is Edited; when none are edited, the list is empty.
        /// </summary>
        public IEnumerable<DtmRequestMessage> CreateSetModifiedControlDataRequest()
        {
            var requestMessages = new FdtList<DtmRequestMessage>();
            foreach (var controlViewModel in this.ControlData)
            {
                var parameterControlViewModel = controlViewModel as ParameterControlViewModel;
                if (parameterControlViewModel != null && parameterControlViewModel.SyncState == ControlSyncState.Edited)
                {
                    var request = new SetControlDataRequest(this.GetInvokeId())
                    {
                        Id = controlViewModel.Id,
                        PageId = this.PageId,
                        Value = parameterControlViewModel.GetParameterValue()
                    };

                    requestMessages.Add(request);
                }
            }

            return requestMessages;
        }

        /// <summary>
        /// Reads every control on the page from the given source; replies come back through
        /// DefaultMessageHandler to UpdateControlData.
        /// </summary>
        public virtual void RefreshControlData(DataSource dataSource)
        {
            var requests = new FdtList<DtmRequestMessage>();
            requests.AddRange(this.CreateReadRequests(dataSource));
            this.SendRequestMessages(requests);
        }

        /// <summary>
        /// Requests only the controls that filter accepts, evaluated when ParameterIds is built; if
        /// none match, the request carries an empty id list. Replies go to messageHandler, not to
        /// the default handler.
        /// </summary>
        public virtual void RefreshControlData(DataSource dataSource, CancellableUiRequest cancellableUiRequest, Predicate<ControlViewModel> filter, Action<IEnumerable<DtmResponseMessage>> messageHandler)
        {
            var requests = new FdtList<DtmRequestMessage>();
            var filteredControlData = this.ControlData.Where(it => filter(it));
            var request = new GetControlDataRequest(this.GetInvokeId())
            {
                PageId = this.PageId,
                DataSource = dataSource,
                ParameterIds = filteredControlData.Select(it => it.Id).ToList()
            };

            requests.Add(request);
            // No sends a normal request. Any other value registers it so it can be cancelled.
            if (cancellableUiRequest == CancellableUiRequest.No)
            {
                this.SendRequestMessages(requests, messageHandler);
            }
            else
            {
                this.SendCancellableRequestMessages(requests, messageHandler);
            }
        }

        /// <summary>
        /// Builds one batch, edited values first and then the ApplyChangesRequest, so the apply
        /// request follows every pending value in the same send. With nothing edited, only the
        /// apply request goes out. Its response triggers a full re-read.
        /// </summary>
        public virtual void ApplyAllChanges(Boolean apply)
        {
            var requests = new FdtList<DtmRequestMessage>();
            requests.AddRange(this.CreateSetModifiedControlDataRequest());
            var request = new ApplyChangesRequest(this.GetInvokeId())
            {
                PageId = this.PageId,
                Apply = apply
            };

            requests.Add(request);
            this.SendRequestMessages(requests);
        }

        /// <summary>
        /// Sends the page id to the business logic in a single RegisterPageRequest; it is called
        /// from Initialize, and replies go through the default handler.
        /// </summary>
        protected void RegisterPage()
        {
            var requests = new FdtList<DtmRequestMessage>
            {
                new RegisterPageRequest(this.GetInvokeId())
                {
                    PageId = this.PageId,
                }
            };

            SendRequestMessages(requests);
        }

        /// <summary>
        /// Builds one GetControlDataRequest covering every control id; both
        /// RefreshControlData(DataSource) and control synchronization use it, so an override
        /// changes what both read.
        /// </summary>
        protected virtual IEnumerable<DtmRequestMessage> CreateReadRequests(DataSource dataSource)
        {
            var requestMessages = new List<DtmRequestMessage>();
            var controlDataRequest = new GetControlDataRequest(GetInvokeId())
            {
                PageId = this.PageId,
                DataSource = dataSource,
                ParameterIds = this.GetControlDataIds()
            };

            requestMessages.Add(controlDataRequest);
            return requestMessages;
        }

        /// <summary>
        /// Asks for the summary of all controls; the answer lands in HandleGetSummaryStateResponse
        /// and replaces ParameterSummaryState.
        /// </summary>
        protected void RefreshPageSummaryState()
        {
            var requests = new FdtList<DtmRequestMessage>();
            var summaryStateRequest = new GetSummaryStateRequest(this.GetInvokeId())
            {
                PageId = this.PageId,
                ParameterIds = this.GetControlDataIds()
            };

            requests.Add(summaryStateRequest);
            this.SendRequestMessages(requests);
        }

        #endregion

        #region Control Sync God

        /// <summary>
        /// Controls using SynchronizeOnEdited are synced on every sync-state change;
        /// SynchronizeControlWithBusinessLogic itself returns early unless the state is Edited.
        /// </summary>
        void HandleControlSyncStateChanged(object sender, EventArgs args)
        {
            var viewModel = sender as ParameterControlViewModel;
            if (viewModel == null) { return; }

            if (viewModel.SyncStrategy == SynchronizationStrategy.SynchronizeOnEdited)
            {
                this.SynchronizeControlWithBusinessLogic(viewModel);
            }
        }

        /// <summary>
        /// Tags one in-flight synchronization; the fresh RequestId tells apart several requests for
        /// the same ControlId.
        /// </summary>
        private class SyncRequestInfo
        {
            public SyncRequestInfo(String controlId)
            {
                this.ControlId = controlId;
                this.RequestId = Guid.NewGuid();
            }

            public String ControlId { get; private set; }
            public Guid RequestId { get; private set; }
        }

        void HandleControlEditStarted(Object sender, EventArgs args)
        {
        }

        void HandleControlEditFinished(Object sender, EventArgs args)
        {
            var viewModel = sender as ParameterControlViewModel;
            if (viewModel == null) { return; }

            // Default is treated like SynchronizeOnEditFinished, so controls with no explicit
            // strategy are synced when editing ends.
            if (viewModel.SyncStrategy == SynchronizationStrategy.SynchronizeOnEditFinished || viewModel.SyncStrategy == SynchronizationStrategy.Default)
            {
                this.SynchronizeControlWithBusinessLogic(viewModel);
            }
        }

        /// <summary>
        /// In-flight synchronizations in send order: an entry is added when a sync is sent and
        /// removed when its response handler runs.
        /// </summary>
        private readonly List<SyncRequestInfo> _pendingSyncRequests = new List<SyncRequestInfo>();

        /// <summary>
        /// Sends the control's value and a full read of the page in one batch, with the read after
        /// the set. The request is recorded and OnSynchronizationStarted is called before sending.
        /// The handler does not process responses itself; it starts another synchronous
        /// user-interface operation that passes them, with the control id and request id, to
        /// HandleControlDataSyncResponseMessages.
        /// </summary>
        protected virtual void SynchronizeControlWithBusinessLogic(ParameterControlViewModel parameterControlViewModel)
        {
            if (parameterControlViewModel.SyncState != ControlSyncState.Edited) { return; }
            var controlId = parameterControlViewModel.Id;

            var request = new SetControlDataRequest(this.GetInvokeId())
            {
                Id = controlId,
                PageId = this.PageId,
                Value = parameterControlViewModel.GetParameterValue()
            };

            var requestInfo = new SyncRequestInfo(controlId);
            _pendingSyncRequests.Add(requestInfo);

            var requestMessages = new FdtList<DtmRequestMessage>();
            requestMessages.Add(request);
            var readRequests = CreateReadRequests(DataSource.FromDataSet);
            requestMessages.AddRange(readRequests);
            parameterControlViewModel.OnSynchronizationStarted();
            SendRequestMessages(requestMessages, delegate(IEnumerable<DtmResponseMessage> messages)
            {
                DtmOperation operation = new DtmOperation("SnchronizeControlData", (Context) =>
                    {
                        HandleControlDataSyncResponseMessages(controlId, requestInfo.RequestId, messages);
                    });

                this.DtmUiViewModel.UserInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.UserInterface);
            });
        }

        /// <summary>
        /// Removes its own entry, then drops the responses if another sync for the same control is
        /// still pending, so only the newest reply is applied. Example: edits A then B on control
        /// X; A's reply removes A, finds B and returns; B's reply removes B, finds nothing and is
        /// processed. Replies are also dropped when the control is gone or no longer Synchronizing,
        /// and then OnSynchronizationDone is not called.
        /// </summary>
        private void HandleControlDataSyncResponseMessages(String controlId, Guid requestId, IEnumerable<DtmResponseMessage> messages)
        {
            var viewModel = this.GetControlById<ParameterControlViewModel>(controlId);
            var pendingSync = _pendingSyncRequests.FirstOrDefault(it => it.RequestId == requestId);
            if (pendingSync != null) { _pendingSyncRequests.Remove(pendingSync); }

            var otherPendingSync = _pendingSyncRequests.FirstOrDefault(it => it.ControlId == controlId);
            if (otherPendingSync != null) { return; }

            if (viewModel != null && viewModel.SyncState == ControlSyncState.Synchronizing)
            {
                try
                {
                    foreach (var message in messages)
                    {
                        this.ProcessMessage(message);
                    }

                    viewModel.OnSynchronizationDone();
                }
                catch (Exception exc)
                {
                    this.DtmUiViewModel.UserInterfaceFunctionComponent.Logger.LogError(this, exc, "Error occurs while processing control data synchronization reponse response message.");
                }
            }
        }

        #endregion

        #region PropertyNames

        /// <summary>
        /// Holds the same property-name strings that the setters above pass to SetProperty.
        /// </summary>
        public static class PropertyNames
        {
            public const String ControlData = "ControlData";
            public const String ParameterSummaryState = "ParameterSummaryState";
            public const String IsModified = "IsModified";
            public const String HasInvalidValue = "HasInvalidValue";
        }
        #endregion


    }
}
