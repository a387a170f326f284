using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.Controls;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.ParameterExposure;
using SydaRio.DtmManager.Utility;

namespace SydaRio.DtmManager.Gui.ViewModel
{
	/// <summary>
	/// Base class of the view model classes for all user interfaces belonging to a DTM.
	/// </summary>
	public class DtmUiViewModel : ViewModelElement, IResourceProvider
	{
		#region Fields

		private readonly OperationMode _operationMode;
		private bool _isEnabled = true;
		private string _deviceName;
		private string _dtmSpecificLine1;
		private string _dtmSpecificLine2;
		private FrameworkElement _selectedPage;
		private PageSelectorItemViewModel _nodeOfSelectedPage;
		private readonly List<IResourceTranslator> _resourceTranslators = new List<IResourceTranslator>();
		private bool _isClosing;
		private readonly object _syncObject = new object();
		private readonly List<IAsyncResult> _cancellablePendingUiRequests = new List<IAsyncResult>();
		private readonly object _initialUploadState = new object();
		private bool _initialUploadNeeded;
		private Type _uploadProgressViewType;
		private ProgressViewModel _uploadProgressViewModel;
		private readonly RunningOperationsCounter _runningOperationsCounter = new RunningOperationsCounter();
		private System.Globalization.CultureInfo _currentCulture;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DtmUiViewModel"/> class.
		/// </summary>
		/// <param name="operationMode">
		/// The operation mode to operate with.
		/// </param>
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

		#endregion Constructors

		#region Interface IResourceProvider

		/// <summary>
		/// Gets the resource teranslatos of that provider.
		/// </summary>
		public IEnumerable<IResourceTranslator> ResourceTranslators
		{
			get
			{
				return _resourceTranslators;
			}
		}

		/// <summary>
		/// Occurs when the current culture changed.
		/// </summary>
		public event EventHandler CurrentCultureChanged;

		/// <summary>
		/// Gets the current culture of the DTM.
		/// </summary>
		public System.Globalization.CultureInfo CurrentCulture
		{
			get
			{
				return _currentCulture;
			}
			private set
			{
				_currentCulture = value;
				InvokeCurrentCultureChanged();
			}
		}

		/// <summary>
		/// Adds a resource translator to the resource provier.
		/// </summary>
		/// <param name="resourceTranslator">
		/// A <see cref="IResourceTranslator"/> object which implements the translation.
		/// </param>
		protected void AddResourceTranslator(IResourceTranslator resourceTranslator)
		{
			// A translator added later starts with the culture current at that time. Translators
			// created in CreateResourceTranslators get the thread UI culture set just before.
			resourceTranslator.CurrentCulture = CurrentCulture;
			_resourceTranslators.Add(resourceTranslator);
		}

		/// <summary>
		/// Sets the current culture of the DTM. All DtmUIs of the DTM are changed to the new culture too.
		/// </summary>
		/// <param name="culture">
		/// The new culture to set.
		/// </param>
		protected virtual void SetCulture(System.Globalization.CultureInfo culture)
		{
			if (culture == null)
			{
				throw new ArgumentNullException("culture");
			}

			// The culture is not changed here. Only a request is sent; HandleChangeCultureResponse
			// applies the culture the DTM answers with. An equal culture sends nothing.
			if (CurrentCulture == null || !CurrentCulture.Equals(culture))
			{
				SendRequestMessages(new FdtList<DtmRequestMessage>(new ChangeCultureRequest(InvokeId, culture.Name)));
			}
		}

		/// <summary>
		/// Gets a resource token with the specified token.
		/// The default resource provider will be used.
		/// </summary>
		/// <param name="token">
		/// The requested token.
		/// </param>
		/// <returns>
		/// A resource token.
		/// </returns>
		protected Globalization.GuiResourceToken T(string token)
		{
			return new Globalization.GuiResourceToken(GetDefaultTranslator(), token);
		}

		/// <summary>
		/// Gets a resource token with the specified token.
		/// </summary>
		/// <param name="token">
		/// The requested token.
		/// </param>
		/// <param name="resourceModule">
		/// The module to use for translation.
		/// </param>
		/// <returns>
		/// A resource token.
		/// </returns>
		protected Globalization.GuiResourceToken T(string token, string resourceModule)
		{
			return new Globalization.GuiResourceToken(GetTranslator(resourceModule), token);
		}

		/// <summary>
		/// Gets a resource token for a constant text.
		/// </summary>
		/// <param name="constant">
		/// The constant text to create a resource token with.
		/// </param>
		/// <returns>
		/// A resource token.
		/// </returns>
		protected Globalization.GuiResourceToken C(string constant)
		{
			return new Globalization.GuiResourceToken(constant);
		}

		/// <summary>
		/// Creates all resource translators.
		/// </summary>
		protected virtual void CreateResourceTranslators()
		{
		}

		private void InitializeResourceTranslator()
		{
			// Initialize the current culture with the culture currently set to the DTM process.
			CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;

			// Create the resource translators of the GUI.
			CreateResourceTranslators();
		}

		private void HandleChangeCultureResponse(ChangeCultureResponse changeCultureResponse)
		{
			// The culture name comes from the DTM response; an unknown name makes the CultureInfo
			// constructor throw, which ProcessMessages logs.
			var culture = new System.Globalization.CultureInfo(changeCultureResponse.CultureName);
			foreach (var resourceTranslator in _resourceTranslators)
			{
				// Translators get the new culture before CurrentCulture is set, so handlers of
				// CurrentCultureChanged already translate in the new language.
				resourceTranslator.CurrentCulture = culture;
			}
			CurrentCulture = culture;
		}

		private void InvokeCurrentCultureChanged()
		{
			var eventHandler = CurrentCultureChanged;
			if (eventHandler != null)
			{
				eventHandler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets the default <see cref="IResourceTranslator"/> of the user interface.
		/// </summary>
		/// <returns>
		/// A <see cref="IResourceTranslator"/> or null if no default translator exists.
		/// </returns>
		public IResourceTranslator GetDefaultTranslator()
		{
			// Returns the first matching translator, so with several translators for the same
			// module the earliest added wins. The same applies to GetTranslator and
			// TranslateToken.
			return _resourceTranslators.FirstOrDefault(it => it.ResourceModule == "");
		}

		/// <summary>
		/// Gets the <see cref="IResourceTranslator"/> for the specified resource module of the user interface.
		/// </summary>
		/// <returns>
		/// A <see cref="IResourceTranslator"/> or null if no suich a translator exists.
		/// </returns>
		public IResourceTranslator GetTranslator(string resourceModule)
		{
			return _resourceTranslators.FirstOrDefault(it => it.ResourceModule == resourceModule);
		}

		/// <summary>
		/// Translates the specified token into a string, using the current culture.
		/// </summary>
		/// <param name="token">
		/// The token to translate.
		/// </param>
		/// <returns>
		/// The resulting string.
		/// </returns>
		public string TranslateToken(ResourceToken token)
		{
			// A token whose module has no translator is returned untranslated, so the raw token
			// text is shown instead of failing.
			var translator = _resourceTranslators.FirstOrDefault(it => it.ResourceModule == token.Module);
			if (translator != null)
			{
				return translator.TranslateString(token.Token);
			}
			return token.Token;
		}

		/// <summary>
		/// Translates the specified token into a string, using the specified culture.
		/// </summary>
		/// <param name="token">
		/// The token to translate.
		/// </param>
		/// <param name="culture">
		/// The culture to use for the translation.
		/// </param>
		/// <returns>
		/// The resulting string.
		/// </returns>
		public string TranslateToken(ResourceToken token, System.Globalization.CultureInfo culture)
		{
			var translator = _resourceTranslators.FirstOrDefault(it => it.ResourceModule == token.Module);
			if (translator != null)
			{
				return translator.TranslateString(token.Token, culture);
			}
			return token.Token;
		}

		#endregion Interface IResourceProvider

		#region Properties

		/// <summary>
		/// Gets the user interface function component.
		/// </summary>
		/// <value>
		/// The user interface function component.
		/// </value>
		public IUserInterfaceFunctionComponent UserInterfaceFunctionComponent
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the invokeid.
		/// </summary>
		/// <value>
		/// The invokeid.
		/// </value>
		public Guid InvokeId
		{
			get
			{
				// Guid.Empty is returned before Initialize or while the component has no function,
				// so requests built then carry no invoke id.
				if (UserInterfaceFunctionComponent != null && UserInterfaceFunctionComponent.Function != null)
				{
					return UserInterfaceFunctionComponent.Function.InvokeId;
				}
				return Guid.Empty;
			}
		}

		/// <summary>
		/// Gets the operation mode of the DTM.
		/// </summary>
		/// <value>
		/// The operation mode.
		/// </value>
		public OperationMode OperationMode
		{
			get
			{
				return _operationMode;
			}
		}

		/// <summary>
		/// Gets the PageSelector.
		/// </summary>
		/// <value>
		/// The page selector.
		/// </value>
		/// <remarks>
		/// The <see cref="PageSelector"/> provides the top level navigation mechanism (e.g. top level tree control) for the user interface of a DTM.
		/// It contains the root node of the heirarchical tree of <see cref="PageSelectorItemViewModel"/> nodes, that contain the objects necessary
		/// for displaying the tree items and the pages, the tree items refer to. 
		/// </remarks>
		public PageSelectorViewModel PageSelector { get; private set; }

		/// <summary>
		/// Gets or sets the device name.
		/// The device name is shown at the header of all pages of the DtmUi.
		/// </summary>
		/// <value>
		/// The device name.
		/// </value>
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

		/// <summary>
		/// Gets or sets the DTM specific line1.
		/// The DTM specific line1 is shown at the header of all pages of the DtmUi.
		/// </summary>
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

		/// <summary>
		/// Gets or sets the DTM specific line2.
		/// The DTM specific line2 is shown at the header of all pages of the DtmUi.
		/// </summary>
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

		/// <summary>
		/// Gets or sets a value indicating whether this dtm ui is enabled.
		/// </summary>
		/// <value>
		/// <c>true</c> if this dtm ui is enabled; otherwise, <c>false</c>.
		/// </value>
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

		/// <summary>
		/// Gets or sets the page that is currently displayed in the user interface.
		/// </summary>
		/// <value>
		/// The selected page to show.
		/// </value>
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

		/// <summary>
		/// Gets information about the <see cref="StandardActions"/> selected in that DtmUi.
		/// </summary>
		/// <value>
		/// The <see cref="StandardActions"/>
		/// </value>
		protected StandardActions StandardActions { get; private set; }

		/// <summary>
		/// Gets information about the <see cref="CustomActions"/> selected in that DtmUi.
		/// </summary>
		/// <value>
		/// The <see cref="CustomActions"/>
		/// </value>
		protected CustomActions CustomActions { get; private set; }

		#endregion Properties

		#region Handling of Asynchronous Calls

		/// <summary>
		/// Handles messages sent to the DtmUi.
		/// </summary>
		/// <param name="requests">
		/// The <see cref="FdtList{DtmRequestMessage}"/> to send.
		/// </param>
		/// <returns>
		/// The <see cref="IAsyncResult"/>
		/// </returns>
		protected virtual IAsyncResult SendRequestMessages(FdtList<DtmRequestMessage> requests)
		{
			// Counted before sending so WaitForPendingOperations also waits for this request's
			// response handling.
			OperationStarted();
			return UserInterfaceFunctionComponent.DtmUiMessaging.BeginSendMessages(requests, null, SendMessagesCallback, null);
		}

		/// <summary>
		/// Sends the cancellable request messages.
		/// </summary>
		/// <param name="requests">
		/// The requests.
		/// </param>
		protected void SendCancellableRequestMessages(FdtList<DtmRequestMessage> requests)
		{
			IAsyncResult asyncResult = SendRequestMessages(requests);
			// The request is listed only after BeginSendMessages has returned. If its callback
			// already ran, the completed result stays listed; CancelProcessingUiRequests skips
			// completed results.
			AddToCancellableUiRequestsList(asyncResult);
		}

		/// <summary>
		/// Every OperationStarted must meet exactly one OperationEnded, or WaitForPendingOperations
		/// blocks on close. If EndSendMessages or scheduling fails, the count is ended here.
		/// Otherwise it is ended by the response overload after the responses are processed.
		/// </summary>
		private void SendMessagesCallback(IAsyncResult asyncResult)
		{
			var isInitialUpload = asyncResult.AsyncState == _initialUploadState;
			try
			{
				RemoveFromCancellableUiRequestsList(asyncResult);
				FdtList<DtmResponseMessage> responses = UserInterfaceFunctionComponent.DtmUiMessaging.EndSendMessages(asyncResult);
				// Responses are processed in a separate background operation rather than in the
				// messaging callback. The running-operations count stays raised until that
				// operation finishes.
				var operation = new DtmOperation("HandleResponses", context =>
					{
						SendMessagesCallback(responses);
						if (isInitialUpload)
						{
							UploadFinished();
						}
					});
				UserInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.BackgroundThread);
			}
			catch (Exception exception)
			{
				LogException("SendMessagesCallback", exception);
				OperationEnded();
				if (isInitialUpload)
				{
					UploadFinished();
				}
			}
		}

		/// <summary>
		/// The finally ends the operation even if ProcessMessages throws. One bad response
		/// therefore cannot leave the counter raised and stall the close.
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
			catch (Exception exception)
			{
				LogException("SendMessagesCallback", exception);
			}
			finally
			{
				OperationEnded();
			}
		}

		/// <summary>
		/// Process the response messages belonging to the <see cref="Fdt.Dtm.DtmUiFunction"/>
		/// </summary>
		/// <param name="dtmResponseMessage">The Dtm response message.</param>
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
			catch (Exception exception)
			{
				LogException("ProcessMessages", exception);
			}
		}

		#endregion Handling of Asynchronous Calls

		#region Apply method

		/// <summary>
		/// Applies the all changes made on the content of the DtmUI.
		/// </summary>
		protected virtual void ApplyAllChanges()
		{
			// PageOrientedBlockMode applies the selected page locally without a request. BlockMode
			// sends one ApplyChangesRequest carrying the selected page id when there is one. Any
			// other mode applies nothing here.
			if (_operationMode == OperationMode.PageOrientedBlockMode)
			{
				if (_nodeOfSelectedPage != null && _nodeOfSelectedPage.PageViewModel != null)
				{
					// Do local download on the selected page for performance reasons
					_nodeOfSelectedPage.PageViewModel.ApplyAllChanges(true);
				}
			}
			else if (_operationMode == OperationMode.BlockMode)
			{
				var request = new ApplyChangesRequest(InvokeId);
				if (_nodeOfSelectedPage != null && _nodeOfSelectedPage.PageViewModel != null)
				{
					request.PageId = _nodeOfSelectedPage.PageViewModel.PageId;
				}
				SendRequestMessages(new FdtList<DtmRequestMessage>(request));
			}
		}

		/// <summary>
		/// Handles the apply changes response.
		/// </summary>
		/// <param name="applyChangesResponse">The apply changes response.</param>
		protected virtual void HandleApplyChangesResponse(ApplyChangesResponse applyChangesResponse)
		{
			// After a block-mode apply, every page reloads its controls from the data set, not
			// just the selected one.
			if (OperationMode == OperationMode.BlockMode)
			{
				PageSelector.Iterate((node, state) =>
				{
					if (node.PageViewModel != null)
					{
						// Refresh all data from DataSet to control
						node.PageViewModel.RefreshControlData(DataSource.FromDataSet);
					}
				});
			}
		}

		#endregion Apply method

		#region Handling view model

		/// <summary>
		/// Initializes the specified user interface function component.
		/// </summary>
		/// <param name="userInterfaceFunctionComponent">The user interface function component.</param>
		public void Initialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
		{
			UserInterfaceFunctionComponent = userInterfaceFunctionComponent;

			// Order matters. CurrentCulture must be set before InitializeDtmUi, which reads
			// CurrentCulture.Name. Page view models must exist before they are initialized and
			// before their event handlers are registered. ConfigInitialUpload runs before
			// SetFirstSelectedPage and PerformInitialUpload, and both of those read
			// _initialUploadNeeded.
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

		/// <summary>
		/// Initializes the standard actions.
		/// </summary>
		protected virtual void InitializeStandardActions()
		{
			StandardActions.CloseState = true;

			if (_operationMode == OperationMode.PageOrientedNonBlockMode)
			{
				// Null hides apply for this mode and makes RefreshApplyState leave it untouched.
				// False starts it disabled until something is modified.
				StandardActions.ApplyState = null;
			}
			else
			{
				StandardActions.ApplyState = false;
			}

			StandardActions.HelpState = null;
		}

		/// <summary>
		/// Performs the initial upload.
		/// </summary>
		protected virtual void PerformInitialUpload()
		{
			// The upload runs on a background operation, so Initialize returns before the progress
			// page is shown or the request is sent.
			if (_initialUploadNeeded)
			{
				var operation = new DtmOperation("InitialUpload", context =>
					{
						SetUploadProgressPage();
						SendInitialUploadRequest();
					});
				UserInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.BackgroundThread);
			}
		}

		/// <summary>
		/// Handles apply request.
		/// </summary>
		public virtual void HandleApply()
		{
			ApplyAllChanges();
		}

		/// <summary>
		/// Handles close request.
		/// </summary>
		public virtual void HandleClose()
		{
			// Mark that DtmUi is closing
			_isClosing = true;

			UserInterfaceFunctionComponent.Function.SendCloseRequest();
		}

		/// <summary>
		/// Handles help request.
		/// </summary>
		public virtual void HandleHelp()
		{
		}

		/// <summary>
		/// Handles the custom action.
		/// </summary>
		/// <param name="actionId">
		/// The action id of the custom action item.
		/// </param>
		public virtual void HandleCustomAction(int actionId)
		{
		}

		/// <summary>
		/// Called by the dtm to notify that the user interface is closing down and that all resources should be freed.
		/// </summary>
		/// <param name="operation">
		/// The background operation to be executed.
		/// </param>
		/// <param name="progress">
		/// The <see cref="ProgressCallback"/> to report the progress to from the background operation.
		/// </param>
		public virtual void PerformCloseOperation(ManualDtmOperation operation, ProgressCallback progress)
		{
			// Close order: unload the visible page, cancel cancellable requests, then wait until
			// every counted operation has ended. Only after that are the DTM-specific events
			// unregistered, so no response handler still running can miss a handler it relies on.
			if (_nodeOfSelectedPage != null && _nodeOfSelectedPage.PageViewModel != null)
			{
				_nodeOfSelectedPage.PageViewModel.PageControlUnloaded();
			}

			CancelProcessingUiRequests();
			WaitForPendingOperations();

			// Unregister the DtmUi specific events
			UnRegisterDtmSpecificEvent();

			// The host is told the close operation is complete only after all pending operations
			// have drained.
			operation.SetCompleted();
		}

		/// <summary>
		/// Initializes the custom actions.
		/// </summary>
		protected virtual void InitializeCustomActions()
		{
		}

		/// <summary>
		/// Custom initialization of the dtmui functionality.
		/// </summary>
		protected virtual void CustomInitialize()
		{
		}

		/// <summary>
		/// Configures initial upload.
		/// Sets all parameters that have the upload property being set to 0 (false) as uploaded
		/// </summary>
		protected virtual void ConfigInitialUpload()
		{
		}

		/// <summary>
		/// Logs an exception to the logger of the user interface function component.
		/// </summary>
		/// <param name="classification">
		/// The classification of the exception.
		/// </param>
		/// <param name="exception">
		/// The exception to log.
		/// </param>
		protected virtual void LogException(string classification, Exception exception)
		{
			if (UserInterfaceFunctionComponent != null && UserInterfaceFunctionComponent.Logger != null)
			{
				UserInterfaceFunctionComponent.Logger.LogError(GetType().Name, exception, exception.Message);
			}
		}

		/// <summary>
		/// Logs an error message to the logger of the user interface function component.
		/// </summary>
		/// <param name="errorMessage">
		/// The error message to log.
		/// </param>
		protected virtual void LogError(string errorMessage)
		{
			if (UserInterfaceFunctionComponent != null && UserInterfaceFunctionComponent.Logger != null)
			{
				UserInterfaceFunctionComponent.Logger.LogError(GetType().Name, errorMessage);
			}
		}

		/// <summary>
		/// Returns the ParameterState as Fdt2 <see cref="Fdt.Dtm.Ui.ParametersSummaryState"/>, with mapping.
		/// </summary>
		/// <param name="summaryState">
		/// The <see cref="ParameterState"/> to convert
		/// </param>
		/// <returns>The Fdt2 <see cref="Fdt.Dtm.Ui.ParametersSummaryState"/></returns>
		protected static Cynorix.Dtm.Ui.ParametersSummaryState GetFdt2ParameterState(Parameter.Types.Core.ParameterState summaryState)
		{
			var retVal = Cynorix.Dtm.Ui.ParametersSummaryState.Normal;

			// Refreshing is reported to the frame as Normal and Invalid as Out_of_Range. Any state
			// not listed also falls back to Normal.
			switch (summaryState)
			{
				case Parameter.Types.Core.ParameterState.Normal: retVal = Cynorix.Dtm.Ui.ParametersSummaryState.Normal;
					break;
				case Parameter.Types.Core.ParameterState.Refreshing: retVal = Cynorix.Dtm.Ui.ParametersSummaryState.Normal;
					break;
				case Parameter.Types.Core.ParameterState.Modified: retVal = Cynorix.Dtm.Ui.ParametersSummaryState.Modified;
					break;
				case Parameter.Types.Core.ParameterState.Unavailable: retVal = Cynorix.Dtm.Ui.ParametersSummaryState.Unavailable;
					break;
				case Parameter.Types.Core.ParameterState.Invalid: retVal = Cynorix.Dtm.Ui.ParametersSummaryState.Out_of_Range;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Initialize the the user interface beginning to a new zero (unchanged) state.
		/// </summary>
		protected void InitialUploadNeeded()
		{
			_initialUploadNeeded = true;
		}

		/// <summary>
		/// Sets the upload progress view and view model.
		/// Call it before the InitialUploadNeeded method, it has effect only the InitialUploadNeeded is called.
		/// </summary>
		/// <param name="uploadProgressView">
		/// The <see cref="FrameworkElement"/> type of the view used to show the upload progress.
		/// </param>
		/// <param name="uploadProgressViewModel">
		/// The <see cref="ProgressViewModel"/> instance used to show the upload progress.
		/// </param>
		protected void SetUploadProgressView(Type uploadProgressView, ProgressViewModel uploadProgressViewModel)
		{
			_uploadProgressViewType = uploadProgressView;
			_uploadProgressViewModel = uploadProgressViewModel;
		}

		/// <summary>
		/// Handles the initialize DTM UI response.
		/// </summary>
		/// <param name="initializeDtmUiResponse">The initialize DTM UI response.</param>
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
		/// Creates the initilize upload requests.
		/// </summary>
		/// <returns>
		/// Initialize upload requests  with empty parameter id sets, already uploaded parameters will be filtered in dtm
		/// </returns>
		protected virtual IEnumerable<DtmRequestMessage> CreateInitilizeUploadRequests()
		{
			var requests = new List<DtmRequestMessage>();
			var request = new InitializeUploadRequest(InvokeId);

			PageSelector.Iterate((node, state) =>
				{
					PageViewModel pageViewModel = node.PageViewModel;
					if (pageViewModel != null)
					{
						// All pages go into a single request, keyed by page id. A second page view
						// model with the same id replaces the earlier entry.
						request.ParameterIds[pageViewModel.PageId] = pageViewModel.GetControlDataIds();
					}
				});
			requests.Add(request);
			return requests;
		}

		/// <summary>
		/// Handles the initialize upload response.
		/// </summary>
		/// <param name="initializeUploadResponse">The initialize upload response.</param>
		protected virtual void HandleInitializeUploadResponse(InitializeUploadResponse initializeUploadResponse)
		{
			try
			{
				PageSelector.Iterate((node, state) =>
					{
						PageViewModel pageViewModel = node.PageViewModel;
						if (pageViewModel != null)
						{
							// Every page view model is expected to have an entry under its page id
							// in the response.
							var parameterInfos = initializeUploadResponse.ParameterInfos[pageViewModel.PageId];
							pageViewModel.UpdateControlData(parameterInfos);
						}
					});
			}
			finally
			{
				UploadFinished();
			}
		}

		/// <summary>
		/// Handles the Dtm Specific Events.
		/// The DTM Specific event is read from the <see cref="DtmEventMessage"/>.
		/// </summary>
		/// <param name="eventmessages"></param>
		protected virtual void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventmessages)
		{
		}

		/// <summary>
		/// Creates the page view models.
		/// </summary>
		protected virtual void CreatePageViewModels()
		{
		}

		private void InitializeDtmUi()
		{
			// The DTM learns the operation mode and the UI culture from this request; its response
			// fills the header lines.
			var request = new InitializeDtmUiRequest(InvokeId)
				{
					OperationMode = _operationMode,
					CultureName = CurrentCulture.Name
				};
			SendRequestMessages(new FdtList<DtmRequestMessage>(request));
		}

		private void SendInitialUploadRequest()
		{
			var requests = new FdtList<DtmRequestMessage>();
			requests.AddRange(CreateInitilizeUploadRequests());
			// BeginSendMessages is called directly here rather than through SendRequestMessages,
			// because a progress callback is needed. The counter must therefore be raised by hand;
			// SendMessagesCallback lowers it.
			OperationStarted();
			// _uploadProgressViewModel is non-null here because SetUploadProgressPage runs first
			// in the same InitialUpload operation and creates one when none was set.
			UserInterfaceFunctionComponent.DtmUiMessaging.BeginSendMessages(requests, _uploadProgressViewModel.ProgressCallback<FdtList<DtmResponseMessage>>, SendMessagesCallback, _initialUploadState);
		}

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
			// The initial summary state is reported from a background operation, after the page
			// view models were initialized.
			var operation = new DtmOperation("SetParameterSummaryState", context => UserInterfaceFunctionComponent.Function.SetParametersSummaryState(GetFdt2ParameterState(PageSelector.ParameterSummaryState)));
			UserInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.BackgroundThread);
		}

		private void SetFirstSelectedPage()
		{
			// With an initial upload pending, the first page is not set here; UploadFinished sets
			// it when the upload ends.
			if (!_initialUploadNeeded)
			{
				var operation = new DtmOperation("SetSelectedPage", context => SetSelectedPage());
				UserInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.BackgroundThread);
			}
		}

		private void SetupStandardActions()
		{
			InitializeStandardActions();
			UserInterfaceFunctionComponent.Function.SetStandardActions(StandardActions.GetActionItemSet());
			// The current set is pushed once now, and again on each later change of the action
			// set.
			StandardActions.ActionItemSetChanged += (sender, args) => UserInterfaceFunctionComponent.Function.SetStandardActions(StandardActions.GetActionItemSet());
		}

		private void SetupCustomActions()
		{
			InitializeCustomActions();
			UserInterfaceFunctionComponent.Function.SetCustomActions(CustomActions.GetActionItemSet());
			CustomActions.ActionItemSetChanged += (sender, args) => UserInterfaceFunctionComponent.Function.SetCustomActions(CustomActions.GetActionItemSet());
		}

		private void HandleSelectedNodeChanged(object sender, EventArgs args)
		{
			// Check if we are closing the DTMUI, if we are closing then we don't want to update anything
			if (_isClosing)
			{
				return;
			}

			// The selected page can only be set once the user interface function component is available.
			if (UserInterfaceFunctionComponent == null)
			{
				return;
			}
			var operation = new DtmOperation("SetSelectedPage", context => SetSelectedPage());
			UserInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.BackgroundThread);
		}

		private void HandleParameterSummaryStateChanged(object sender, EventArgs args)
		{
			// Check if we are closing the DTMUI, if we are closing then we don't want to update anything
			if (_isClosing)
			{
				return;
			}
			// inform the FDT frame of parameter summary state changes
			UserInterfaceFunctionComponent.Function.SetParametersSummaryState(GetFdt2ParameterState(PageSelector.ParameterSummaryState));
		}

		private void HandleIsModifiedChanged(object sender, EventArgs args)
		{
			// Check if we are closing the DTMUI, if we are closing then we don't want to update anything
			if (_isClosing)
			{
				return;
			}
			RefreshApplyState();
		}

		private void HandleHasInvalidChanged(object sender, EventArgs args)
		{
			// Check if we are closing the DTMUI, if we are closing then we don't want to update anything
			if (_isClosing)
			{
				return;
			}
			RefreshApplyState();
		}

		private void RefreshApplyState()
		{
			// ApplyState is null only in PageOrientedNonBlockMode, from InitializeStandardActions.
			// There it stays null, so apply is never enabled by modification changes.
			if (!StandardActions.ApplyState.HasValue)
			{
				// ApplyState is null then don't refresh the ApplyState, keep this value until the end.
				return;
			}

			// In PageOrientedBlockMode apply concerns only the selected page. Other modes consider
			// all pages. In both, any invalid value disables apply.
			if (OperationMode == OperationMode.PageOrientedBlockMode)
			{
				StandardActions.ApplyState = PageSelector.SelectedPageIsModified && !PageSelector.SelectedPageHasInvalidValue;
			}
			else
			{
				StandardActions.ApplyState = PageSelector.IsModified && !PageSelector.HasInvalidValue;
			}
		}

		private void SetUploadProgressPage()
		{
			// The UI stays disabled until UploadFinished, even if the progress view cannot be
			// created below.
			IsEnabled = false;
			// Defaults are used when SetUploadProgressView was not called.
			if (_uploadProgressViewType == null)
			{
				_uploadProgressViewType = typeof(ProgressView);
			}
			if (_uploadProgressViewModel == null)
			{
				_uploadProgressViewModel = new ProgressViewModel();
			}
			_uploadProgressViewModel.Initialize(this);
			FrameworkElement uploadProgressView = null;
			try
			{
				uploadProgressView = Activator.CreateInstance(_uploadProgressViewType) as FrameworkElement;
			}
			catch
			{
			}
			if (uploadProgressView != null)
			{
				uploadProgressView.DataContext = _uploadProgressViewModel;
				SelectedPage = uploadProgressView;
			}
		}

		private void UploadFinished()
		{
			if (_initialUploadNeeded)
			{
				// The flag is cleared before SetSelectedPage is scheduled. SetSelectedPage returns
				// early while it is set, so otherwise the progress page would stay visible.
				IsEnabled = true;
				_initialUploadNeeded = false;
				// The progress view and model are dropped, so a later SetUploadProgressView call
				// is needed to customise another upload.
				_uploadProgressViewModel = null;
				_uploadProgressViewType = null;
				var operation = new DtmOperation("SetSelectedPage", context => SetSelectedPage());
				UserInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.BackgroundThread);
			}
		}

		private void SetSelectedPage()
		{
			// don't recreate selected page while doing initial upload to have the progress visible (=>10299)
			if (_initialUploadNeeded)
			{
				return;
			}

			PageSelectorItemViewModel selectedNode = PageSelector.SelectedNode;
			if (selectedNode == null)
			{
				return;
			}
			Type pageControlType = selectedNode.PageControlType;
			if (pageControlType == null)
			{
				return;
			}
			// Reselecting the page already shown does nothing, so its control is not recreated and
			// its state is kept.
			if (_nodeOfSelectedPage == selectedNode)
			{
				return;
			}

			FrameworkElement content = null;
			try
			{
				// A page type that cannot be created or is not a FrameworkElement leaves the
				// current page and _nodeOfSelectedPage unchanged.
				content = Activator.CreateInstance(pageControlType) as FrameworkElement;
			}
			catch
			{
				// Do nothing.
			}
			if (content != null)
			{
				var oldSelectedPage = SelectedPage;
				var oldNode = _nodeOfSelectedPage;
				// The new page is shown first. Only then is the old page's view model unloaded and
				// the old control detached and disposed, so the view never shows an empty page.
				SelectedPage = content;
				_nodeOfSelectedPage = selectedNode;
				if (selectedNode.PageViewModel != null)
				{
					if (!selectedNode.PageViewModel.IsInitialized)
					{
						selectedNode.PageViewModel.Initialize(this);
					}
					selectedNode.PageViewModel.PageControlLoaded();
					// _nodeOfSelectedPage was assigned just above, so this is the view model of
					// selectedNode.
					content.DataContext = _nodeOfSelectedPage.PageViewModel;
				}

				if (oldNode != null && oldNode.PageViewModel != null)
				{
					oldNode.PageViewModel.PageControlUnloaded();
				}

				if (oldSelectedPage != null)
				{
					// DataContext is cleared before Dispose so the disposed control no longer
					// binds to the view model, which may still be reused when its page is selected
					// again.
					oldSelectedPage.DataContext = null;
					var disposable = oldSelectedPage as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}

			}
		}

		/// <summary>
		/// Provides the names (strings) of properties
		/// for <see cref="DtmUiViewModel"/> ViewModel.
		/// </summary>
		public static class PropertyNames
		{
			#region Constants
			#region Fields

			/// <summary>
			/// Name of the property <see cref="DeviceName"/>
			/// </summary>
			public const string DeviceName = "DeviceName";

			/// <summary>
			/// Name of the property <see cref="DtmSpecificLine1"/>
			/// </summary>
			public const string DtmSpecificLine1 = "DtmSpecificLine1";

			/// <summary>
			/// Name of the property <see cref="DtmSpecificLine2"/>
			/// </summary>
			public const string DtmSpecificLine2 = "DtmSpecificLine2";

			/// <summary>
			/// Name of the property <see cref="SelectedPage"/>
			/// </summary>
			public const string SelectedPage = "SelectedPage";

			/// <summary>
			/// Name of the property <see cref="IsEnabled"/>
			/// </summary>
			public const string IsEnabled = "IsEnabled";

			#endregion Fields
			#endregion Constants
		}

		#region Adding and removing to/from Cancellable requests

		/// <summary>
		/// Adds the given asynchronous result to the cancellable ui requests list.
		/// </summary>
		/// <param name="asyncResult">
		/// The asynchronous result to add.
		/// </param>
		internal void AddToCancellableUiRequestsList(IAsyncResult asyncResult)
		{
			lock (_syncObject)
			{
				// for not-nullable asyncResult
				if (!_cancellablePendingUiRequests.Contains(asyncResult))
				{
					_cancellablePendingUiRequests.Add(asyncResult);
				}
			}
		}

		/// <summary>
		/// Removes the given asynchronous result from the cancellable ui requests list.
		/// </summary>
		/// <param name="asyncResult">
		/// The asynchronous result to remove.
		/// </param>
		internal void RemoveFromCancellableUiRequestsList(IAsyncResult asyncResult)
		{
			lock (_syncObject)
			{
				_cancellablePendingUiRequests.Remove(asyncResult);
			}
		}

		/// <summary>
		/// Cancels the processing of the current ui requests if they can be cancelled.
		/// </summary>
		private void CancelProcessingUiRequests()
		{
			lock (_syncObject)
			{
				foreach (var request in _cancellablePendingUiRequests)
				{
					try
					{
						if (request.IsCompleted == false)
						{
							UserInterfaceFunctionComponent.DtmUiMessaging.CancelSendMessages(request);
						}
					}
					catch (FdtCancelFailedException)
					{ }
				}
			}
		}

		#endregion Adding and removing to/from Cancellable requests

		/// <summary>
		/// Called when an operation on the PC is started.
		/// So the running operation counter is increased.
		/// </summary>
		public void OperationStarted()
		{
			_runningOperationsCounter.Increment();
		}
		/// <summary>
		/// Called when an operation on the PC is ended.
		/// So the running operation counter is decreased.
		/// </summary>
		public void OperationEnded()
		{
			_runningOperationsCounter.Decrement();
		}
		/// <summary>
		/// Waits for the pending operations on the PC.
		/// </summary>
		public void WaitForPendingOperations()
		{
			_runningOperationsCounter.Wait();
		}
		#endregion Handling view model
	}
}
