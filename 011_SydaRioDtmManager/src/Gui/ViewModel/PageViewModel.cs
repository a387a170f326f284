/*
 * A page view model keeps a collection of control view models in step with a DTM through
 * asynchronous request messages. Controls added to or removed from ControlData have their State
 * and value-change events hooked or unhooked, and any State change recomputes the page's summary,
 * modified and invalid flags. Initialize must run before any other member that sends requests,
 * because DtmUiViewModel supplies the invoke id, culture, messaging and logger. Each request batch
 * is bracketed by OperationStarted and OperationEnded, and responses are handled on the UI thread
 * and routed by message type to the handlers that update the controls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.Globalization;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.ParameterExposure;
using SydaRio.DtmManager.Globalization;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    /// <summary>
    /// Base for concrete pages, which fill ControlData in CreateControlData and may extend setup in
    /// CustomInitialize. Translation requests from IResourceProvider are forwarded to the owning
    /// DtmUiViewModel.
    /// </summary>
    public class PageViewModel : ViewModelElement, IResourceProvider
    {
        /// <summary>
        /// Highest ParameterState among the page's parameter controls, or the state last reported
        /// by a summary-state response.
        /// </summary>
        private ParameterState _parameterSummaryState;
        private bool _isModified;
        private bool _hasInvalidValue;
        /// <summary>
        /// Culture the controls were last given, so that ChangeCurrentCulture can tell whether it
        /// changed while the page was unloaded.
        /// </summary>
        private CultureInfo _currentCulture;

        public PageViewModel(Guid pageId)
        {
            PageId = pageId;

            ControlData = new ObservableCollection<ControlViewModel>();
            // Subscribing before any control is added means every control added later, including
            // those added by CreateControlData, has its event handlers attached.
            ControlData.CollectionChanged += HandleControlDataCollectionChanged;

            IsInitialized = false;
        }

        /// <summary>
        /// Gives the page a fresh random id, so two pages built this way never share a PageId in
        /// requests.
        /// </summary>
        public PageViewModel()
            : this(Guid.NewGuid())
        {
        }

        public DtmUiViewModel DtmUiViewModel { get; private set; }

        public ObservableCollection<ControlViewModel> ControlData { get; private set; }

        public Guid PageId { get; private set; }

        public ParameterState ParameterSummaryState
        {
            get { return _parameterSummaryState; }
            set
            {
                SetProperty(ref _parameterSummaryState, value, PropertyNames.ParameterSummaryState);
            }
        }

        public bool IsModified
        {
            get { return _isModified; }
            set
            {
                SetProperty(ref _isModified, value, PropertyNames.IsModified);
            }
        }

        public bool HasInvalidValue
        {
            get { return _hasInvalidValue; }
            set
            {
                SetProperty(ref _hasInvalidValue, value, PropertyNames.HasInvalidValue);
            }
        }

        public bool IsInitialized { get; private set; }

        public void Initialize(DtmUiViewModel dtmUiViewModel)
        {
            // DtmUiViewModel must be set first, because every step below reads it, directly or
            // through GetInvokeId. CreateControlData runs before InitializeCurrentCulture so the
            // newly created controls also receive the culture.
            DtmUiViewModel = dtmUiViewModel;
            IsInitialized = true;
            CreateControlData();
            InitializeCurrentCulture();
            // Sends a RegisterPageRequest under this page's PageId; this is the first request the
            // page sends.
            RegisterPage();
            CustomInitialize();
        }

        public virtual void PageControlLoaded()
        {
            // Picks up a culture change that happened while the page was not loaded, and
            // subscribes only afterwards, so that change triggers at most one refresh here.
            ChangeCurrentCulture();
            RegisterCurrentCultureChangedEventHandler();
        }

        public virtual void PageControlUnloaded()
        {
            // Unsubscribing keeps an unloaded page from reacting to culture changes or re-reading
            // its data.
            UnRegisterCurrentCultureChangedEventHandler();

            // In page-oriented block mode, pending changes are sent with Apply set to false when
            // the page unloads.
            if (DtmUiViewModel.OperationMode == OperationMode.PageOrientedBlockMode)
            {
                ApplyAllChanges(false);
            }
        }

        /// <summary>
        /// Ids in collection order; the read and summary-state requests use them to name this
        /// page's parameters.
        /// </summary>
        public IList<string> GetControlDataIds()
        {
            return ControlData.Select(controlViewModel => controlViewModel.Id).ToList();
        }

        protected Guid GetInvokeId()
        {
            return DtmUiViewModel.InvokeId;
        }

        protected virtual void CustomInitialize()
        {
        }

        protected virtual void CreateControlData()
        {
        }

        /// <summary>
        /// Dictionary keys are matched to control Ids; a key with no matching control is ignored,
        /// and a control with no key keeps its values. Any exception is logged rather than thrown.
        /// </summary>
        public virtual void UpdateControlData(Dictionary<string, ParameterUiInfo> parameterUiInfos)
        {
            try
            {
                foreach (var parameterInfo in parameterUiInfos)
                {
                    var controlData = ControlData.FirstOrDefault(it => it.Id == parameterInfo.Key);
                    if (controlData != null)
                    {
                        controlData.Update(parameterInfo.Value);
                    }
                }

                RefreshParameterSummaryState();
            }
            catch (Exception e)
            {
                LogException("Update Control Data", e);
            }
        }

        protected T GetControlById<T>(string id) where T : ControlViewModel
        {
            // Returns null both when no control has the id and when the matching control is not of
            // type T.
            return ControlData.FirstOrDefault(it => it.Id == id) as T;
        }

        protected virtual void LogException(string classification, Exception exception)
        {
            // When any link of the logger chain is null, the exception is dropped without a trace.
            if (DtmUiViewModel != null &&
                DtmUiViewModel.UserInterfaceFunctionComponent != null &&
                DtmUiViewModel.UserInterfaceFunctionComponent.Logger != null)
            {
                DtmUiViewModel.UserInterfaceFunctionComponent.Logger.LogError(this.GetType().Name, exception,
                                                                              exception.Message);
            }
        }

        /// <summary>
        /// Same matching as UpdateControlData, but each ParameterUiInfo carries its own Id. A null
        /// event is ignored.
        /// </summary>
        protected virtual void HandleControlDataChangedEvent(OnlineParametersChangedEventData eventData)
        {
            if (eventData == null)
            {
                return;
            }
            try
            {
                foreach (ParameterUiInfo parameterUiInfo in eventData.ParameterUiInfos)
                {
                    var controlData = ControlData.FirstOrDefault(it => it.Id == parameterUiInfo.Id);
                    if (controlData != null)
                    {
                        controlData.Update(parameterUiInfo);
                    }
                }
                RefreshParameterSummaryState();
            }
            catch (Exception e)
            {
                LogException("HandleControlDataChangedEvent", e);
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only State changes matter here, because the three page-level flags are derived from
            // the controls' State values alone.
            if (args.PropertyName == ParameterControlViewModel.PropertyNames.State)
            {
                RefreshParameterSummaryState();
                RefreshInvalidState();
                RefreshModifiedState();
            }
        }

        /// <summary>
        /// Takes the maximum using the ParameterState enum's ordering, so the order of the enum
        /// members sets severity. Starting at Normal means a page with no parameter controls, or
        /// with all of them Normal, reports Normal, and controls that are not
        /// ParameterControlViewModel are skipped.
        /// </summary>
        protected virtual void RefreshParameterSummaryState()
        {
            ParameterState maxState = ParameterState.Normal;
            foreach (var controlData in ControlData)
            {
                var parameter = controlData as ParameterControlViewModel;
                if (parameter != null)
                {
                    if (parameter.State > maxState)
                    {
                        maxState = parameter.State;
                    }
                }
            }

            ParameterSummaryState = maxState;
        }

        /// <summary>
        /// True as soon as one parameter control is in the Modified state; the loop stops at the
        /// first match.
        /// </summary>
        protected virtual void RefreshModifiedState()
        {
            bool isModified = false;
            foreach (var controlData in ControlData)
            {
                var parameter = controlData as ParameterControlViewModel;
                if (parameter != null)
                {
                    if (parameter.State == ParameterState.Modified)
                    {
                        isModified = true;
                        break;
                    }
                }
            }

            IsModified = isModified;
        }

        /// <summary>
        /// True as soon as one parameter control is Invalid. Because UpdateState ranks Invalid
        /// above Modified, a control that is both invalid and modified counts here and not in
        /// RefreshModifiedState.
        /// </summary>
        protected virtual void RefreshInvalidState()
        {
            bool hasInvalidValue = false;
            foreach (var controlData in ControlData)
            {
                var parameter = controlData as ParameterControlViewModel;
                if (parameter != null)
                {
                    if (parameter.State == ParameterState.Invalid)
                    {
                        hasInvalidValue = true;
                        break;
                    }
                }
            }

            HasInvalidValue = hasInvalidValue;
        }

	    protected IDtmOperationController GetOperationController()
	    {
		    return DtmUiViewModel.UserInterfaceFunctionComponent.DtmOperation;
	    }

        private void HandleControlDataCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Only Add and Remove actions attach or detach handlers. Every ControlViewModel gets
            // the PropertyChanged handler, and parameter controls also get the value-change
            // handler that writes to the DTM.
            if (args.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var controlViewModel in args.NewItems)
                {
                    var viewModel = controlViewModel as ControlViewModel;
                    if (viewModel != null)
                    {
                        viewModel.PropertyChanged += HandleViewModelPropertyChanged;
                    }

                    var parameter = controlViewModel as ParameterControlViewModel;
                    if (parameter != null)
                    {
                        parameter.ParameterValueChanged += HandleParameterValueChanged;
                    }
                }
            }

            // Detaching on removal keeps a removed control from driving this page's state or
            // sending writes for it.
            if (args.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var controlViewModel in args.OldItems)
                {
                    var viewModel = controlViewModel as ControlViewModel;
                    if (viewModel != null)
                    {
                        viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                    }

                    var parameter = controlViewModel as ParameterControlViewModel;
                    if (parameter != null)
                    {
                        parameter.ParameterValueChanged -= HandleParameterValueChanged;
                    }
                }
            }
        }

        private void InitializeCurrentCulture()
        {
            // Controls receive the culture here without a data refresh, because no control data
            // has been read yet.
            _currentCulture = DtmUiViewModel.CurrentCulture;
            foreach (var controlViewModel in ControlData)
            {
                controlViewModel.CurrentCulture = _currentCulture;
            }
        }

        private void ChangeCurrentCulture()
        {
            // The reread uses DataSource.FromDataSet so that values are fetched again and shown in
            // the new culture.
            if (!DtmUiViewModel.CurrentCulture.Equals(_currentCulture))
            {
                _currentCulture = DtmUiViewModel.CurrentCulture;
                RefreshControlData(DataSource.FromDataSet);
            }
        }

        private void RegisterCurrentCultureChangedEventHandler()
        {
            DtmUiViewModel.CurrentCultureChanged += HandleCurrentCultureChanged;
        }

        private void UnRegisterCurrentCultureChangedEventHandler()
        {
            DtmUiViewModel.CurrentCultureChanged -= HandleCurrentCultureChanged;
        }

        protected virtual void HandleCurrentCultureChanged(object sender, EventArgs e)
        {
            RefreshControlData(DataSource.FromDataSet);
        }

        /// <summary>
        /// Builds a token to be translated by the default translator. The cast is needed because
        /// the IResourceProvider methods are implemented explicitly and are reachable only through
        /// the interface.
        /// </summary>
        protected GuiResourceToken T(string token)
        {
            return new GuiResourceToken(((IResourceProvider) this).GetDefaultTranslator(), token);
        }

        protected GuiResourceToken T(string token, string resourceModule)
        {
            return new GuiResourceToken(((IResourceProvider) this).GetTranslator(resourceModule), token);
        }

        /// <summary>
        /// Wraps a constant string as a token with no translator.
        /// </summary>
        protected GuiResourceToken C(string constant)
        {
            return new GuiResourceToken(constant);
        }

        IResourceTranslator IResourceProvider.GetDefaultTranslator()
        {
            return DtmUiViewModel.GetDefaultTranslator();
        }

        IResourceTranslator IResourceProvider.GetTranslator(string resourceModule)
        {
            return DtmUiViewModel.GetTranslator(resourceModule);
        }

        string IResourceProvider.TranslateToken(ResourceToken token)
        {
            return DtmUiViewModel.TranslateToken(token);
        }

        string IResourceProvider.TranslateToken(ResourceToken token, CultureInfo culture)
        {
            return DtmUiViewModel.TranslateToken(token, culture);
        }

	    protected IDtmUiMessaging GetDtmUiMessaging() {
			return DtmUiViewModel.UserInterfaceFunctionComponent.DtmUiMessaging;
		}

	    /// <summary>
	    /// OperationStarted is always paired with exactly one OperationEnded, called either in the
	    /// catch of the first callback or in the finally of the second. The returned IAsyncResult
	    /// identifies the request for cancellation.
	    /// </summary>
	    protected virtual IAsyncResult SendRequestMessages(FdtList<DtmRequestMessage> requests) {
			DtmUiViewModel.OperationStarted();
		    return GetDtmUiMessaging().BeginSendMessages(
			    requests, null, (ar) => SendMessagesCallback(ar, DefaultMessageHandler), null);
		}

		protected virtual IAsyncResult SendRequestMessages(FdtList<DtmRequestMessage> requests, Action<IEnumerable<DtmResponseMessage>> messageHandler) {
			DtmUiViewModel.OperationStarted();
		    return GetDtmUiMessaging().BeginSendMessages(
			    requests, null, (ar) => SendMessagesCallback(ar, messageHandler), null);
		}

		/// <summary>
		/// The request is added to the cancellable list only after BeginSendMessages returns. The
		/// completion callback removes it again.
		/// </summary>
		protected virtual void SendCancellableRequestMessages(FdtList<DtmRequestMessage> requests) {
			var asyncResult = SendRequestMessages(requests);
			DtmUiViewModel.AddToCancellableUiRequestsList(asyncResult);
		}

		protected virtual void SendCancellableRequestMessages(FdtList<DtmRequestMessage> requests, Action<IEnumerable<DtmResponseMessage>> messageHandler) {
			var asyncResult = SendRequestMessages(requests, messageHandler);
			DtmUiViewModel.AddToCancellableUiRequestsList(asyncResult);
		}

	    /// <summary>
	    /// Runs when the send completes and collects the responses. The handler is then scheduled
	    /// as a DtmOperation on the UI thread, because the response handlers change bound
	    /// view-model state. If any step here fails, the operation is ended at once, since the
	    /// second callback will never run.
	    /// </summary>
	    private void SendMessagesCallback(IAsyncResult asyncResult, Action<IEnumerable<DtmResponseMessage>> messageHandler) {
			try {
				DtmUiViewModel.RemoveFromCancellableUiRequestsList(asyncResult);
				var responses = GetDtmUiMessaging().EndSendMessages(asyncResult);			
				
				var operation = new DtmOperation("HandleResponses", context =>
					SendMessagesCallback(responses, messageHandler));
				GetOperationController().Start(operation, DtmOperationExecutionType.RunAsynchron,
												  DtmOperationThreadType.UiThread);
			}
			catch (Exception e) {
				LogException("SendMessagesCallback", e);
				DtmUiViewModel.OperationEnded();
			}            
		}

	    /// <summary>
	    /// Runs on the UI thread. The finally block ends the operation whether the handler succeeds
	    /// or throws, so one bad response cannot leave the operation open.
	    /// </summary>
	    private void SendMessagesCallback(IEnumerable<DtmResponseMessage> responses, Action<IEnumerable<DtmResponseMessage>> messageHandler) {
			try
			{
				messageHandler(responses);
			}
			catch (Exception e)	{
				LogException("SendMessagesCallback", e);
			}
			finally {
				DtmUiViewModel.OperationEnded();
			}
		}

		/// <summary>
		/// Responses are processed one by one in the order received, and a failure in one is caught
		/// inside ProcessMessage, so the rest are still processed.
		/// </summary>
		protected virtual void DefaultMessageHandler(IEnumerable<DtmResponseMessage> responses) {
			foreach (var response in responses) {
				ProcessMessage(response);
			}
		}

        /// <summary>
        /// Dispatches on the runtime type of the response. Responses that are null or of any other
        /// type are ignored.
        /// </summary>
        protected virtual void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            if (dtmResponseMessage == null)
            {
                return;
            }
            try
            {
                if (dtmResponseMessage is GetControlDataResponse)
                {
                    var response = (GetControlDataResponse)dtmResponseMessage;
                    HandleGetControlDataResponse(response);
                }
                else if (dtmResponseMessage is GetSummaryStateResponse)
                {
                    var response = (GetSummaryStateResponse)dtmResponseMessage;
                    HandleGetSummaryStateResponse(response);
                }
                else if (dtmResponseMessage is ApplyChangesResponse)
                {
                    var response = (ApplyChangesResponse)dtmResponseMessage;
                    HandleApplyChangesResponse(response);
                }
            }
            catch (Exception e)
            {
                LogException("ProcessMessages", e);
            }
        }

        protected virtual void HandleApplyChangesResponse(ApplyChangesResponse applyChangesResponse)
        {
            // After changes are applied or discarded, the page reads all of its values back from
            // the data set.
            RefreshControlData(DataSource.FromDataSet);
        }

        protected virtual void HandleGetControlDataResponse(GetControlDataResponse controlDataResponse)
        {
            UpdateControlData(controlDataResponse.ParameterInfos);
        }

        protected virtual void HandleGetSummaryStateResponse(GetSummaryStateResponse summaryStateResponse)
        {
            ParameterState summaryState = summaryStateResponse.SummaryState;
            ParameterSummaryState = summaryState;
        }

        /// <summary>
        /// Hook for DTM-specific events; the base class does nothing with them.
        /// </summary>
        internal protected virtual void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        { }

        /// <summary>
        /// Reads every control on the page from the given source, using the requests built by
        /// CreateReadRequests, which subclasses may extend.
        /// </summary>
        public virtual void RefreshControlData(DataSource dataSource)
        {
            var requests = new FdtList<DtmRequestMessage>();
            requests.AddRange(CreateReadRequests(dataSource));
            SendRequestMessages(requests);
        }

        /// <summary>
        /// Reads only the controls accepted by filter, and the caller's handler processes the
        /// responses in place of DefaultMessageHandler. For example, a filter that accepts one
        /// control sends a GetControlDataRequest whose ParameterIds holds just that control's id.
        /// </summary>
        public virtual void RefreshControlData(DataSource dataSource, CancellableUiRequest cancellableUiRequest, Predicate<ControlViewModel> filter, Action<IEnumerable<DtmResponseMessage>> messageHandler)
        {
            var requests = new FdtList<DtmRequestMessage>();
            IEnumerable<ControlViewModel> controlData = ControlData.Where(it => filter(it));
            var getControlDataRequest = new GetControlDataRequest(GetInvokeId())
            {
                PageId = this.PageId,
                DataSource = dataSource,
                ParameterIds = controlData.Select(it => it.Id).ToList()
            };
            requests.Add(getControlDataRequest);

            if (cancellableUiRequest == CancellableUiRequest.No)
            {
                SendRequestMessages(requests, messageHandler);
            }
            else
            {
                SendCancellableRequestMessages(requests, messageHandler );
            }
        }

        /// <summary>
        /// The single request carries the Apply flag, true to apply the page's pending changes and
        /// false as sent by PageControlUnloaded.
        /// </summary>
        public virtual void ApplyAllChanges(bool apply)
        {
            FdtList<DtmRequestMessage> requests = new FdtList<DtmRequestMessage>
                                                      {
                                                          new ApplyChangesRequest(GetInvokeId())
                                                              {
                                                                  PageId = this.PageId,
                                                                  Apply = apply
                                                              }
                                                      };

            SendRequestMessages(requests);
        }

        protected void RegisterPage()
        {
            FdtList<DtmRequestMessage> requests = new FdtList<DtmRequestMessage>
                                                      {
                                                          new RegisterPageRequest(GetInvokeId())
                                                              {
                                                                  PageId = this.PageId,
                                                              }
                                                      };

            SendRequestMessages(requests);
        }

        /// <summary>
        /// Returns a single GetControlDataRequest naming all of this page's control ids.
        /// </summary>
        protected virtual IEnumerable<DtmRequestMessage> CreateReadRequests(DataSource dataSource)
        {
            var requests = new List<DtmRequestMessage>();
            var getControlDataRequest = new GetControlDataRequest(GetInvokeId())
            {
                PageId = this.PageId,
                DataSource = dataSource,
                ParameterIds = GetControlDataIds()
            };
            requests.Add(getControlDataRequest);

            return requests;
        }

        /// <summary>
        /// Asks the DTM for the page's summary state; HandleGetSummaryStateResponse then sets
        /// ParameterSummaryState straight from the reply.
        /// </summary>
        protected void RefreshPageSummaryState()
        {
            var requests = new FdtList<DtmRequestMessage>();
            var getParameterSummaryStateRequest = new GetSummaryStateRequest(GetInvokeId())
            {
                PageId = PageId,
                ParameterIds = GetControlDataIds()
            };
            requests.Add(getParameterSummaryStateRequest);

            SendRequestMessages(requests);
        }

        /// <summary>
        /// Sends the new value and then a full reread of the page, in one batch. The write comes
        /// first in the list so the read returns values that include its effects, such as those of
        /// dependent parameters.
        /// </summary>
        protected virtual void HandleParameterValueChanged(object sender, ParameterValueChangedEventArgs args)
        {
            var parameter = sender as ParameterControlViewModel;
            if (parameter == null)
            {
                return;
            }

            var requests = new FdtList<DtmRequestMessage>();
            var setControlDataRequest = new SetControlDataRequest(GetInvokeId())
                                          {
                                              Id = parameter.Id,
                                              PageId = PageId,
                                              Value = parameter.GetParameterValue()
                                          };
            requests.Add(setControlDataRequest);

			IEnumerable<DtmRequestMessage> readRequests = CreateReadRequests(DataSource.FromDataSet);
            requests.AddRange(readRequests);

            SendRequestMessages(requests);
        }

        /// <summary>
        /// Names passed to SetProperty for this class's notifying properties.
        /// </summary>
        public static class PropertyNames
        {
            public const string ControlData = "ControlData";
            public const string ParameterSummaryState = "ParameterSummaryState";

            public const string IsModified = "IsModified";
            public const string HasInvalidValue = "HasInvalidValue";
        }
    }
}
