/*
 * Drives a device-configuration UI that talks to a DTM over a request/response message channel,
 * showing one page control per selected page-selector node and keeping the framework's standard
 * and custom actions, parameter summary state and culture in step with the page view models.
 * Initialize runs a fixed setup sequence, and most later work is queued onto the UI thread as
 * DtmOperation instances rather than run inline. Outgoing messages go through SendRequestMessages.
 * Replies come back on the messaging thread, are marshalled to the UI thread and are dispatched by
 * type in ProcessMessages. A running-operations counter is incremented per send and decremented
 * once the replies are handled, so that a close can wait for outstanding traffic, while an
 * optional initial upload disables the UI and holds back page selection until it finishes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;

using Fdt;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Ui;

using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.ParameterExposure;
using DataSource = SydaRio.DtmManager.ParameterExposure.DataSource;
using SydaRio.DtmManager.Resources;
using System.Windows;

namespace SydaRio.DtmManager.Gui.ViewModel
{
	public class DtmUiViewModel : ViewModelElement, IResourceProvider
	{
		/// <summary>
		/// Names passed to SetProperty so that change notifications identify which bound property
		/// changed.
		/// </summary>
		public static class PropertyNames
		{
            public const string DeviceName = "DeviceName";
            public const string DtmSpecificLine1 = "DtmSpecificLine1";
            public const string DtmSpecificLine2 = "DtmSpecificLine2";
            public const string SelectedPage = "SelectedPage";
            public const string IsEnabled = "IsEnabled";
		}

        private readonly OperationMode _operationMode;
        private string _deviceName;
        private string _dtmSpecificLine1;
        private string _dtmSpecificLine2;
        private FrameworkElement _selectedPage;
        /// <summary>
        /// Node whose page control is currently shown. SetSelectedPage compares against it to skip
        /// rebuilding the same page and uses it to unload the previous page view model.
        /// </summary>
        private PageSelectorItemViewModel _nodeOfSelectedPage;
        /// <summary>
        /// Set by HandleClose before the close request is sent, so the page selector callbacks stop
        /// pushing state to the function while the UI is closing.
        /// </summary>
        protected bool _isClosing;

        private bool _isEnabled = true;

        private readonly object _syncObject = new object();
        /// <summary>
        /// Async results of requests sent through SendCancellableRequestMessages, guarded by
        /// _syncObject because the messaging callback removes entries from another thread.
        /// </summary>
        private readonly List<IAsyncResult> _cancellablePendingUiRequests = new List<IAsyncResult>();
        /// <summary>
        /// Shared by every send path: incremented in OperationStarted and decremented once that
        /// send's responses are handled or its completion fails, and waited on during close.
        /// </summary>
        private readonly RunningOperationsCounter _runningOperationsCounter = new RunningOperationsCounter();
        /// <summary>
        /// True between ConfigInitialUpload asking for an upload and InitialUploadFinished. While
        /// set, SetSelectedPage does nothing so the progress page stays visible.
        /// </summary>
        private bool _initialUploadNeeded;
        private Type _initialUploadProgressViewType;
        private IInitialUploadProgressViewModel _initialUploadProgressViewModel;

		#region IResourceProvider

		public event EventHandler CurrentCultureChanged;
		/// <summary>
		/// Translators are searched in insertion order by module, so for a repeated module name the
		/// first one added wins.
		/// </summary>
		private readonly List<IResourceTranslator> _resourceTranslators = new List<IResourceTranslator>();
		private CultureInfo _currentCulture;

		public IEnumerable<IResourceTranslator> ResourceTranslators
		{
			get { return _resourceTranslators; }
		}

		#endregion

		#region ctor

		/// <summary>
		/// Wires the page selector events here, but the handlers that need the function component
		/// return early or are guarded until Initialize has supplied it.
		/// </summary>
		public DtmUiViewModel(OperationMode operationMode)
        {
			_isClosing = false;

            _operationMode = operationMode;
            StandardActions = new StandardActions();
            CustomActions = new CustomActions();

			PageSelector = new PageSelectorViewModel();
			PageSelector.SelectedNodeChanged += HandleSelectedNodeChanged;
			PageSelector.ParameterSummaryStateChanged += HandleParameterSummaryStateChanged;
			PageSelector.IsModifiedChanged += HandleIsModifiedChanged;
			PageSelector.HasInvalidValueChanged += HandleHasInvalidChanged;
		}

		#endregion

		#region Properties

		public IUserInterfaceFunctionComponent UserInterfaceFunctionComponent { get; private set; }

		public Guid InvokeId
		{
            get
            {
                // Returns Guid.Empty until Initialize has provided a component with a function, so
                // requests built before that carry an empty id.
                if (UserInterfaceFunctionComponent != null && UserInterfaceFunctionComponent.Function != null)
                    return UserInterfaceFunctionComponent.Function.InvokeId;

                return Guid.Empty;
            }
		}

		protected StandardActions StandardActions { get; private set; }
		protected CustomActions CustomActions { get; private set; }

		public OperationMode OperationMode
        {
            get
            {
                return _operationMode;
            }
        }

		public PageSelectorViewModel PageSelector { get; private set; }

        public string DeviceName
        {
            get
            {
                return _deviceName;
            }
            set
            {
                SetProperty(ref _deviceName, value, PropertyNames.DeviceName);
            }
        }

        public string DtmSpecificLine1
        {
            get
            {
                return _dtmSpecificLine1;
            }
            set
            {
                SetProperty(ref _dtmSpecificLine1, value, PropertyNames.DtmSpecificLine1);
            }
        }

        public string DtmSpecificLine2
        {
            get
            {
                return _dtmSpecificLine2;
            }
            set
            {
                SetProperty(ref _dtmSpecificLine2, value, PropertyNames.DtmSpecificLine2);
            }
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                SetProperty(ref _isEnabled, value, PropertyNames.IsEnabled);
            }
        }

        public FrameworkElement SelectedPage
        {
            get
            {
                return _selectedPage;
            }
            set
            {
                SetProperty(ref _selectedPage, value, PropertyNames.SelectedPage);
            }
        }

        public CultureInfo CurrentCulture
        {
			get { return _currentCulture; }
			// Raises CurrentCultureChanged on every assignment, including the first one in
			// InitializeResourceTranslator, even when the value is unchanged.
			private set { _currentCulture = value; InvokeCurrentCultureChanged(); }
        }

		#endregion

		#region Public methods

		/// <summary>
		/// Order matters. Translators come first because InitializeDtmUi reads CurrentCulture.Name.
		/// Page view models are created before they are initialized and before events are
		/// registered, so every page subscribes. ConfigInitialUpload must run before
		/// SetFirstSelectedPage and PerformInitialUpload, since both read the flag it may set.
		/// </summary>
		public void Initialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            UserInterfaceFunctionComponent = userInterfaceFunctionComponent;

			InitializeResourceTranslator();

			InitializeDtmUi();

			CreatePageViewModels();
			InitializePageViewModels();

			ConfigInitialUpload();

			SetFirstSelectedPage();
            PerformInitialUpload();

            InitializeParameterSummaryState();

			RegisterDtmSpecificEvent();
            SetupStandardActions();
            SetupCustomActions();

            CustomInitialize();
        }

		public virtual void HandleApply()
		{
			ApplyAllChanges();
		}

		public virtual void HandleClose()
        {
            // Set before the request so that selector events raised during closing no longer queue
            // page changes or push summary state.
            _isClosing = true;
            UserInterfaceFunctionComponent.Function.SendCloseRequest();
        }

		public virtual void HandleHelp()
		{
		}

		public virtual void HandleCustomAction(int actionId)
		{
		}

		/// <summary>
		/// Unloads the visible page's view model first, then cancels outstanding cancellable
		/// requests and blocks until the running-operations counter allows, and only then detaches
		/// the DTM-specific event handlers and reports the operation complete.
		/// </summary>
		public virtual void PerformCloseOperation(ManualDtmOperation operation, ProgressCallback progress)
        {
			if (_nodeOfSelectedPage != null
				&& _nodeOfSelectedPage.PageViewModel != null)
			{
				_nodeOfSelectedPage.PageViewModel.PageControlUnloaded();
			}

            CancelProcessingUiRequests();
            WaitForPendingOperations();

			UnRegisterDtmSpecificEvent();

            operation.SetCompleted();
        }

		#endregion

		#region Protected methods

		/// <summary>
		/// Collapses the selector's state into the FDT summary state. Both Normal and Refreshing
		/// map to Normal, and any value not listed also falls back to Normal.
		/// </summary>
		protected static ParametersSummaryState GetFdt2ParameterState(ParameterState summaryState)
		{
			ParametersSummaryState fdt_summaryState = ParametersSummaryState.Normal;

			switch (summaryState)
			{
				case ParameterState.Normal:
					fdt_summaryState = ParametersSummaryState.Normal;
					break;
				case ParameterState.Refreshing:
					fdt_summaryState = ParametersSummaryState.Normal;
					break;
				case ParameterState.Modified:
					fdt_summaryState = ParametersSummaryState.Modified;
					break;
				case ParameterState.Unavailable:
					fdt_summaryState = ParametersSummaryState.Unavailable;
					break;
				case ParameterState.Invalid:
					fdt_summaryState = ParametersSummaryState.Invalid;
					break;
				default:
					break;
			}
			return fdt_summaryState;
		}

		/// <summary>
		/// Meant to be called from ConfigInitialUpload. Later calls would be too late, because
		/// Initialize has already decided whether to select a page or start an upload.
		/// </summary>
		protected void InitialUploadNeeded()
		{
			_initialUploadNeeded = true;
		}

		/// <summary>
		/// Both arguments are required. The type is instantiated by Activator.CreateInstance when
		/// the upload starts, and the view model becomes its DataContext and also the async state
		/// that receives progress.
		/// </summary>
		protected void SetInitialUploadProgressView(Type initialUploadProgressView, IInitialUploadProgressViewModel initialUploadProgressViewModel)
		{
			if (initialUploadProgressView == null)
			{
				throw new ArgumentNullException("initialUploadProgressView");
			}
			if (initialUploadProgressViewModel == null)
			{
				throw new ArgumentNullException("initialUploadProgressViewModel");
			}

			this._initialUploadProgressViewType = initialUploadProgressView;
			this._initialUploadProgressViewModel = initialUploadProgressViewModel;
		}

		protected virtual void CreatePageViewModels()
		{
		}

		/// <summary>
		/// Close is always offered and Help is left null. Apply is null in PageOrientedBlockMode,
		/// which makes RefreshApplyState leave it alone, and starts as false in the other modes
		/// until a modification arrives.
		/// </summary>
		protected virtual void InitializeStandardActions()
        {
            StandardActions.CloseState = true;

            if (_operationMode == OperationMode.PageOrientedBlockMode)
                StandardActions.ApplyState = null;
            else
                StandardActions.ApplyState = false;

            StandardActions.HelpState = null;
        }

        protected virtual void PerformInitialUpload()
        {
            if (_initialUploadNeeded)
            {
                // Showing the progress page and sending the upload request both run later on the
                // UI thread, after Initialize has returned.
                var dtmOperation = new DtmOperation("InitialUpload", (context) =>
                                                                                    {
                                                                                        SetInitialUploadProgressPage();
                                                                                        SendInitialUploadRequest();
                                                                                    });
                UserInterfaceFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Asynchronously, DtmOperationThreadType.UI);
            }
        }

        protected virtual void InitializeCustomActions()
        {
        }

		protected virtual void CustomInitialize()
		{
		}

		protected virtual void ConfigInitialUpload()
		{
		}

		protected virtual void LogException(string classification, Exception exception)
		{
			if ((UserInterfaceFunctionComponent != null) && (UserInterfaceFunctionComponent.Logger != null))
			{
				UserInterfaceFunctionComponent.Logger.LogError(GetType().Name, exception, exception.Message);
			}
		}

		protected virtual void LogError(string errorMessage)
		{
			if ((UserInterfaceFunctionComponent != null) && (UserInterfaceFunctionComponent.Logger != null))
			{
				UserInterfaceFunctionComponent.Logger.LogError(GetType().Name, errorMessage);
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Gives every node's page view model this instance as its host. SetSelectedPage also
		/// initializes lazily for any view model that reports IsInitialized as false.
		/// </summary>
		private void InitializePageViewModels()
		{
			PageSelector.Iterate((node, state) =>
								 {
									 if (node.PageViewModel != null)
									 {
										 node.PageViewModel.Initialize(this);
									 }
								 });
		}

		private void InitializeParameterSummaryState()
        {
            // Queued rather than sent inline, so the first summary state reaches the function on
            // the UI thread after the page view models have been initialized.
            var dtmOperation = new DtmOperation("SetParameterSummaryState", (context) =>
                {
                    UserInterfaceFunctionComponent.Function.SetParametersSummaryState(GetFdt2ParameterState(PageSelector.ParameterSummaryState));
                });

            UserInterfaceFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Asynchronously, DtmOperationThreadType.UI);
        }

		private void SetFirstSelectedPage()
		{
			// When an upload is pending, the first page is selected by InitialUploadFinished
			// instead, after the progress page has been shown.
			if(!_initialUploadNeeded)
			{
				var dtmOperation = new DtmOperation("SetSelectedPage", (context) =>
				{
					SetSelectedPage();
				});
				UserInterfaceFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Asynchronously, DtmOperationThreadType.UI);
			}
		}

		private void SetupStandardActions()
        {
            InitializeStandardActions();
            // Pushes the initial action set once, then resubscribes so every later change to
            // StandardActions is pushed again. An override of InitializeStandardActions therefore
            // takes effect before the first push.
            UserInterfaceFunctionComponent.Function.SetStandardActions(StandardActions.GetActionItemSet());
            StandardActions.ActionItemSetChanged += (sender, args) => UserInterfaceFunctionComponent.Function.SetStandardActions(StandardActions.GetActionItemSet());
        }

        private void SetupCustomActions()
        {
            InitializeCustomActions();
            UserInterfaceFunctionComponent.Function.SetCustomActions(CustomActions.GetActionItemSet());
            CustomActions.ActionItemSetChanged += (sender, args) => UserInterfaceFunctionComponent.Function.SetCustomActions(CustomActions.GetActionItemSet());
        }

        #region page selector callbacks

        private void HandleSelectedNodeChanged(object sender, EventArgs args)
        {
			if (_isClosing)
			{
				return;
			}

			if (UserInterfaceFunctionComponent == null)
			{
				return;
			}

			// Page creation is deferred to the UI thread instead of running inside the selector's
			// event.
			var dtmOperation = new DtmOperation("SetSelectedPage", (context) =>
																   {
																	   SetSelectedPage();
																   });
			UserInterfaceFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Asynchronously, DtmOperationThreadType.UI);
        }

        private void HandleParameterSummaryStateChanged(object sender, EventArgs args)
        {
			if (_isClosing)
			{
				return;
			}

			// Sent directly from the event, unlike the page change, and mapped through
			// GetFdt2ParameterState.
			UserInterfaceFunctionComponent.Function.SetParametersSummaryState(GetFdt2ParameterState(PageSelector.ParameterSummaryState));
        }

        private void HandleIsModifiedChanged(object sender, EventArgs args)
        {
			if (_isClosing)
			{
				return;
			}
			
			RefreshApplyState();
        }

        private void HandleHasInvalidChanged(object sender, EventArgs args)
        {
			if (_isClosing)
			{
				return;
			}

			RefreshApplyState();
        }

        #endregion

        private void RefreshApplyState()
        {
            // A null ApplyState is left untouched. Because InitializeStandardActions sets null for
            // PageOrientedBlockMode, the page-level branch below only runs if a subclass gives
            // ApplyState a value.
            if (StandardActions.ApplyState == null)
                return;
            // Apply is offered only when there is something modified and nothing invalid. For
            // example, IsModified true with HasInvalidValue true yields false.
            if (OperationMode == OperationMode.PageOrientedBlockMode)
                StandardActions.ApplyState = PageSelector.SelectedPageIsModified && !PageSelector.SelectedPageHasInvalidValue;
            else
                StandardActions.ApplyState = PageSelector.IsModified && !PageSelector.HasInvalidValue;
        }

        private void SetInitialUploadProgressPage()
        {
            // The UI is disabled even when no progress view was configured, and stays disabled
            // until InitialUploadFinished.
            IsEnabled = false;

			if(_initialUploadProgressViewType == null || _initialUploadProgressViewModel == null)
			{
				return;
			}

			FrameworkElement initialUploadProgressPage = null;
			try
			{
				// If construction throws or the type is not a FrameworkElement, the currently
				// shown page stays as it is.
				initialUploadProgressPage = Activator.CreateInstance(_initialUploadProgressViewType) as FrameworkElement;
			}
			catch
			{}

			if (initialUploadProgressPage != null)
			{
				initialUploadProgressPage.DataContext = _initialUploadProgressViewModel;
				SelectedPage = initialUploadProgressPage;
			}
        }

        /// <summary>
        /// Guarded by _initialUploadNeeded, so only the first of the two possible calls, one from
        /// the upload response and one queued by InitialUploadCallback, re-enables the UI and
        /// selects a page. Later calls do nothing.
        /// </summary>
        private void InitialUploadFinished()
        {
			if(_initialUploadNeeded)
			{
				IsEnabled = true;

				_initialUploadNeeded = false;

				_initialUploadProgressViewModel = null;
				_initialUploadProgressViewType = null;

				var dtmOperation = new DtmOperation("SetSelectedPage", (context) =>
																	   {
																		   SetSelectedPage();
																	   });
				UserInterfaceFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Asynchronously, DtmOperationThreadType.UI);
			}
        }

        /// <summary>
        /// Returns without change while an upload is pending, when no node or no page control type
        /// is selected, or when the node is already shown. A failed control creation also leaves
        /// the current page in place.
        /// </summary>
        private void SetSelectedPage()
        {
            if (_initialUploadNeeded)
                return;

            PageSelectorItemViewModel viewmodelNode = PageSelector.SelectedNode;

            if (viewmodelNode == null)
                return;

            Type pageControlType = viewmodelNode.PageControlType;

            if (pageControlType == null)
                return;

            if (_nodeOfSelectedPage == viewmodelNode)
                return;

            FrameworkElement pageControl = null;
            try
            {
                pageControl = Activator.CreateInstance(pageControlType) as FrameworkElement;
            }
            catch
            {}

			if (pageControl != null)
            {
                FrameworkElement uindepPageControl = SelectedPage;
                PageSelectorItemViewModel uindepNodeOfPageControl = _nodeOfSelectedPage;

                // The new control and node become current before the old ones are released, so the
                // previous view model is unloaded only after the new one has been loaded and
                // bound.
                SelectedPage = pageControl;
                _nodeOfSelectedPage = viewmodelNode;

                if(viewmodelNode.PageViewModel != null)
                {
                    if(!viewmodelNode.PageViewModel.IsInitialized)
                    {
                        viewmodelNode.PageViewModel.Initialize(this);
                    }

                    viewmodelNode.PageViewModel.PageControlLoaded();
                    pageControl.DataContext = viewmodelNode.PageViewModel;
                }
				
				if (uindepNodeOfPageControl != null && uindepNodeOfPageControl.PageViewModel != null)
				{
					uindepNodeOfPageControl.PageViewModel.PageControlUnloaded();
				}

                if (uindepPageControl != null)
                {
                    // The old control is detached from its view model before disposal, and it is
                    // disposed only if it implements IDisposable.
                    uindepPageControl.DataContext = null;

					IDisposable disposablePage = uindepPageControl as IDisposable;
					if (disposablePage != null)
					{
						disposablePage.Dispose();
					}
				}
            }
        }

        #endregion

		#region ResourceProvider

		/// <summary>
		/// Wraps a token with the default-module translator, which is null if no added translator
		/// uses ResourceToken.DefaultModule.
		/// </summary>
		protected SydaRio.DtmManager.Globalization.GuiResourceToken T(string token)
		{
			return new GuiResourceToken(GetDefaultTranslator(), token);
		}

		protected SydaRio.DtmManager.Globalization.GuiResourceToken T(string token, string resourceModule)
		{
			return new GuiResourceToken(GetTranslator(resourceModule), token);
		}

		/// <summary>
		/// Builds a token from a fixed string without a translator.
		/// </summary>
		protected GuiResourceToken C(string constant)
		{
			return new GuiResourceToken(constant);
		}

		/// <summary>
		/// Hook called after the standard translator has been added, so subclasses can add their
		/// own translators through AddResourceTranslator.
		/// </summary>
		protected virtual void CreateResourceTranslators()
		{
		}

		protected void AddResourceTranslator(IResourceTranslator resourceTranslator)
		{
			// A new translator starts in the current culture, so translators added after a culture
			// change do not lag behind the ones already present.
			resourceTranslator.CurrentCulture = CurrentCulture;
			_resourceTranslators.Add(resourceTranslator);
		}

		protected virtual void SetCulture(CultureInfo culture)
		{
			if (culture == null)
			{
				throw new ArgumentNullException("culture");
			}

			// Only a request is sent here. The culture actually changes when ChangeCultureResponse
			// arrives and HandleChangeCultureResponse runs.
			if (CurrentCulture == null || !CurrentCulture.Equals(culture))
			{
				SendRequestMessages(new FdtList<DtmRequestMessage>(new ChangeCultureRequest(this.InvokeId, culture.Name)));
			}
		}

		private void InitializeResourceTranslator()
		{
			CurrentCulture = Thread.CurrentThread.CurrentUICulture;

			var dtmManagerTranslator = new ResXResourceTranslator("dtmMANAGER3_Standard_Library", typeof(TextResources));
			AddResourceTranslator(dtmManagerTranslator);

			CreateResourceTranslators();
		}

		private void HandleChangeCultureResponse(ChangeCultureResponse changeCultureResponse)
		{
			var culture = new CultureInfo(changeCultureResponse.CultureName);
			// Translators are switched before CurrentCulture is assigned, so CurrentCultureChanged
			// handlers already translate in the new culture.
			foreach (IResourceTranslator resourceTranslator in _resourceTranslators)
			{
				resourceTranslator.CurrentCulture = culture;
			}
			CurrentCulture = culture;
		}

		private void InvokeCurrentCultureChanged()
		{
			var handler = CurrentCultureChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		#endregion

		#region IResourceProvider Members

		public IResourceTranslator GetDefaultTranslator()
		{
			return _resourceTranslators.FirstOrDefault(it => it.ResourceModule == ResourceToken.DefaultModule);
		}

		public IResourceTranslator GetTranslator(string resourceModule)
		{
			return _resourceTranslators.FirstOrDefault(it => it.ResourceModule == resourceModule);
		}

		/// <summary>
		/// Falls back to the raw token text when no translator matches the token's module.
		/// </summary>
		public string TranslateToken(ResourceToken token)
		{
			var resourceTranslator = _resourceTranslators.FirstOrDefault(it => it.ResourceModule == token.Module);
			if (resourceTranslator != null)
			{
				return resourceTranslator.TranslateString(token.Token);
			}
			else
			{
				return token.Token;
			}
		}

		public string TranslateToken(ResourceToken token, CultureInfo culture)
		{
			var resourceTranslator = _resourceTranslators.FirstOrDefault(it => it.ResourceModule == token.Module);
			if (resourceTranslator != null)
			{
				return resourceTranslator.TranslateString(token.Token, culture);
			}
			else
			{
				return token.Token;
			}
		}

		#endregion

		#region Message handling of UI communication

		/// <summary>
		/// Each call counts as one running operation. The matching OperationEnded happens in one of
		/// the two SendMessagesCallback overloads, depending on whether completion succeeded.
		/// </summary>
		protected virtual IAsyncResult SendRequestMessages(FdtList<DtmRequestMessage> requests)
        {
            OperationStarted();
            return UserInterfaceFunctionComponent.DtmUiMessaging.BeginSendMessages(requests, null,
                                                                                   SendMessagesCallback, null);
        }

        /// <summary>
        /// Same as SendRequestMessages, but the async result is remembered so that
        /// PerformCloseOperation can cancel it if it is still incomplete.
        /// </summary>
        protected void SendCancellableRequestMessages(FdtList<DtmRequestMessage> requests)
        {
            var asyncResult = SendRequestMessages(requests);
            AddToCancellableUiRequestsList(asyncResult);
        }

        // This method is asynchronous thus run in fdt's MT context 
        private void SendMessagesCallback(IAsyncResult asyncResult)
		{
			try
			{
				// Completion and the response handling both run off the UI thread here. The
				// responses are handed to the UI thread, where the overload taking responses ends
				// the operation.
				RemoveFromCancellableUiRequestsList(asyncResult);
				var responses = UserInterfaceFunctionComponent.DtmUiMessaging.EndSendMessages(asyncResult);
				var responseMessagesHandling = new DtmOperation("HandleResponses", (context) =>
					{
						SendMessagesCallback(responses);
					});
				UserInterfaceFunctionComponent.DtmOperation.Start(responseMessagesHandling, DtmOperationExecutionType.Asynchronously, DtmOperationThreadType.UI);
			}
			catch (Exception ex)
			{
				LogException("SendMessagesCallback", ex);
				// Ends the operation here because the UI-side handler that would otherwise end it
				// was never queued.
				OperationEnded();
			}
		}

		// This method is asynchronous thus run in fdt's MT context 
		private void InitialUploadProgressCallback<T>(ProgressInfo<T> progressInfo, object asyncState)
		{
			try
			{
				var progressViewModel = asyncState as IInitialUploadProgressViewModel;
				if (progressViewModel != null)
				{
					var responseMessagesHandling = new DtmOperation("InitialUploadProgress", (context) =>
					{
						progressViewModel.ProcessProgress(progressInfo.PercentComplete);
					});
					UserInterfaceFunctionComponent.DtmOperation.Start(responseMessagesHandling, DtmOperationExecutionType.Asynchronously, DtmOperationThreadType.UI);
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Runs on the UI thread. Every response in the batch is processed in order, and
		/// OperationEnded runs exactly once, even if processing throws.
		/// </summary>
		private void SendMessagesCallback(IEnumerable<DtmResponseMessage> responses)
		{
			try
			{
				foreach (var response in responses)
				{
					ProcessMessages(response);
				}
			}
			catch (Exception ex)
			{
				LogException("SendMessagesCallback", ex);
			}
			finally
			{
				//actually has to happen in a context where function and its engine are NOT locked.
				OperationEnded();
			}
		}

		/// <summary>
		/// Dispatches by concrete response type. Types not listed are ignored, and errors are only
		/// logged. Overrides can add types and call the base for the rest.
		/// </summary>
		protected virtual void ProcessMessages(DtmResponseMessage dtmResponseMessage)
		{
			try
			{
				if (dtmResponseMessage is InitializeDtmUiResponse)
				{
					var initializeDtmUiResponse = (InitializeDtmUiResponse)dtmResponseMessage;
					HandleInitializeDtmUiResponse(initializeDtmUiResponse);
				}
				else if (dtmResponseMessage is ApplyChangesResponse)
				{
					var applyChangesResponse = (ApplyChangesResponse)dtmResponseMessage;
					HandleApplyChangesResponse(applyChangesResponse);
				}
				else if (dtmResponseMessage is ChangeCultureResponse)
				{
					var changeCultureResponse = (ChangeCultureResponse)dtmResponseMessage;
					HandleChangeCultureResponse(changeCultureResponse);
				}
				else if (dtmResponseMessage is InitializeUploadResponse)
				{
					var initializeUploadResponse = (InitializeUploadResponse)dtmResponseMessage;
					HandleInitializeUploadResponse(initializeUploadResponse);
				}
				else if (dtmResponseMessage is ErrorResponse)
				{
					var errorResponse = dtmResponseMessage as ErrorResponse;
					LogError(errorResponse.ErrorDescription);
				}
			}
			catch (Exception ex)
			{
				LogException("ProcessMessages", ex);
			}
		}

		/// <summary>
		/// In PageOrientedBlockMode the selected page's view model applies its own changes. In
		/// BlockMode the selected page's modified-data requests are sent followed by one
		/// ApplyChangesRequest for that page, and the list is sent even when no page view model is
		/// selected. Other modes do nothing.
		/// </summary>
		protected virtual void ApplyAllChanges()
        {
			if (_operationMode == OperationMode.PageOrientedBlockMode)
            {
                if (_nodeOfSelectedPage != null && _nodeOfSelectedPage.PageViewModel != null)
                    _nodeOfSelectedPage.PageViewModel.ApplyAllChanges(true);
            }
            else if (_operationMode == OperationMode.BlockMode)
            {
                FdtList<DtmRequestMessage> requests = new FdtList<DtmRequestMessage>();
                ApplyChangesRequest request = new ApplyChangesRequest(InvokeId);

                if (_nodeOfSelectedPage != null && _nodeOfSelectedPage.PageViewModel != null)
                {
                    requests.AddRange(_nodeOfSelectedPage.PageViewModel.CreateSetModifiedControlDataRequest());

                    request.PageId = _nodeOfSelectedPage.PageViewModel.PageId;
                    requests.Add(request);
                }

                SendRequestMessages(requests);
            }
        }

        protected virtual void HandleApplyChangesResponse(ApplyChangesResponse applyChangesResponse)
        {
            // After a block-mode apply, every page re-reads its controls from the data set, not
            // just the page that was applied.
            if (OperationMode == OperationMode.BlockMode)
            {
				PageSelector.Iterate((node, state) =>
                                    {
                                        if (node.PageViewModel != null)
                                        {
                                            node.PageViewModel.RefreshControlData(DataSource.FromDataSet);
                                        }
                                    });
            }
        }

        protected virtual void HandleInitializeDtmUiResponse(InitializeDtmUiResponse initializeDtmUiResponse)
        {
            if (initializeDtmUiResponse != null)
            {
                DeviceName = initializeDtmUiResponse.DeviceName;
                DtmSpecificLine1 = initializeDtmUiResponse.DtmSpecificLine1;
                DtmSpecificLine2 = initializeDtmUiResponse.DtmSpecificLine2;
            }
        }

        /// <summary>
        /// Builds a single InitializeUploadRequest that maps each page's PageId to that page's
        /// control data ids, covering all nodes that have a view model.
        /// </summary>
        protected virtual IEnumerable<DtmRequestMessage> CreateInitilizeUploadRequests()
        {
            var requests = new List<DtmRequestMessage>();

            InitializeUploadRequest request = new InitializeUploadRequest(InvokeId);

			PageSelector.Iterate((node, state) =>
            {
                PageViewModel pageViewModel = node.PageViewModel;
                if (pageViewModel != null)
                    request.ParameterIds[pageViewModel.PageId] = pageViewModel.GetControlDataIds();
            });

            requests.Add(request);

            return requests;
        }

        protected virtual void HandleInitializeUploadResponse(InitializeUploadResponse initializeUploadResponse)
        {
			try
			{
				PageSelector.Iterate((node, state) =>
				                     {
				                     	PageViewModel pageViewModel = node.PageViewModel;
				                     	if (pageViewModel != null)
				                     	{
				                     		// Each page reads the entry stored under its own
				                     		// PageId, mirroring how CreateInitilizeUploadRequests
				                     		// keyed the request.
				                     		var parameterUiInfos = initializeUploadResponse.ParameterInfos[pageViewModel.PageId];
				                     		pageViewModel.UpdateControlData(parameterUiInfos);
				                     	}
				                     });
			}
			finally
			{
				// Has to be in finally block to make sure this method is called in any case, otherwise the dtm will live lock
				InitialUploadFinished();
			}
        }

		protected virtual void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventmessages)
		{
		}

		/// <summary>
		/// The reply fills DeviceName and the two DTM-specific lines through
		/// HandleInitializeDtmUiResponse.
		/// </summary>
		private void InitializeDtmUi()
		{
			var request = new InitializeDtmUiRequest(InvokeId)
							{
								OperationMode = _operationMode,
								CultureName = CurrentCulture.Name
							};
			SendRequestMessages(new FdtList<DtmRequestMessage>(request));
		}

        private void SendInitialUploadRequest()
        {
            // Sent directly rather than through SendRequestMessages so that a progress callback
            // and the progress view model can be passed. It therefore counts the operation itself,
            // and the send is not added to the cancellable list.
            var requests = new FdtList<DtmRequestMessage>();
            requests.AddRange(CreateInitilizeUploadRequests());
            OperationStarted();
            UserInterfaceFunctionComponent.DtmUiMessaging.BeginSendMessages(requests, InitialUploadProgressCallback, InitialUploadCallback, _initialUploadProgressViewModel);
        }

        // This method is asynchronous thus run in fdt's MT context 
        private void InitialUploadCallback(IAsyncResult asyncResult)
        {
            // Handles completion exactly like an ordinary send, including the OperationEnded
            // bookkeeping.
            SendMessagesCallback(asyncResult);
            try
            {
                // Queued after the response handling; does nothing if the upload response already finished it.
                var finishing = new DtmOperation("InitialUploadFinished", (context) => InitialUploadFinished());
                UserInterfaceFunctionComponent.DtmOperation.Start(finishing, DtmOperationExecutionType.Asynchronously, DtmOperationThreadType.UI);
            }
            catch (Exception ex)
            {
                LogException("InitialUploadCallback", ex);
            }
        }

        /// <summary>
        /// Subscribes this instance and every page view model to the DTM-specific events.
        /// UnRegisterDtmSpecificEvent walks the same nodes, so both rely on the page set not
        /// changing in between.
        /// </summary>
        private void RegisterDtmSpecificEvent()
        {
            UserInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += HandleDtmSpecificEvent;
            PageSelector.Iterate((node, state) =>
            {
                if (node.PageViewModel != null)
                {
                    UserInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += node.PageViewModel.HandleDtmSpecificEvent;
                }
            });
        }

        private void UnRegisterDtmSpecificEvent()
        {
            UserInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= HandleDtmSpecificEvent;
			PageSelector.Iterate((node, state) =>
			{
				if (node.PageViewModel != null)
				{
					UserInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= node.PageViewModel.HandleDtmSpecificEvent;
				}
			});
        }

        #endregion

        #region blocking operations
		
		internal void AddToCancellableUiRequestsList(IAsyncResult asyncResult)
		{
			lock (_syncObject)
			{
				// Adding the same result twice is ignored, so a single Remove clears it.
				if (!_cancellablePendingUiRequests.Contains(asyncResult))
					_cancellablePendingUiRequests.Add(asyncResult);
			}
		}

		internal void RemoveFromCancellableUiRequestsList(IAsyncResult asyncResult)
		{
			lock (_syncObject)
			{
				_cancellablePendingUiRequests.Remove(asyncResult);
			}
		}

		private void CancelProcessingUiRequests()
		{
			lock (_syncObject)
			{
				// Requests that have already completed are skipped, and FdtCancelFailedException
				// is ignored so that one failed cancel does not stop the others.
				foreach (var asyncResult in _cancellablePendingUiRequests)
				{
					try
					{
						if (!asyncResult.IsCompleted)
							UserInterfaceFunctionComponent.DtmUiMessaging.CancelSendMessages(asyncResult);
					}
					catch (FdtCancelFailedException)
					{
					}
				}
			}
		}

        /// <summary>
        /// This method should be called in front of every blocking operation that executes 
        /// in the context of the FDT DTM Management Channel, or might wait for its completion. 
        /// IMPORTANT: this method may only be called once in every code path, 
        /// all other paths through this code path have to end with a call to 
        /// <see cref="OperationEnded"/> in a thread neither holding the iterator lock nor locked by the 
        /// DTM UI controlling function. 
        /// 
        /// This is required because it is possible for the DTM UI controlling function
        /// to lock the DTM engine during completion of a block mode operation.
        /// 
        /// To handle operation types that could be intermixed we implemented an operation-running-counter, so we
        /// are not bound to certain formal sequences.
        /// </summary>
        public void OperationStarted()
        {
            _runningOperationsCounter.Increment();
        }

        /// <summary>
        /// This method must be called for all code paths following a <see cref="OperationStarted"/>
        /// call. This can be done in one or more other threads. But the caller has to make sure that
        /// she does not hold any locks at the time of the call. Especially not the UI controlling functions
        /// lock. See remarks of <see cref="OperationStarted"/> for more information.
        /// </summary>
        public void OperationEnded()
        {
            _runningOperationsCounter.Decrement();
        }

        /// <summary>
        /// Because the UI pops up a dialog during close, while it locks the FDT DTM Management Engine during
        /// block mode operations, we have to wait until the block operations are finished. <see cref="OperationStarted"/>
        /// </summary>
        public void WaitForPendingOperations()
        {
            _runningOperationsCounter.Wait();
        }

        #endregion
    }
}
