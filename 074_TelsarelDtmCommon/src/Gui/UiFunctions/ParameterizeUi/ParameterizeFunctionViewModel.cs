namespace Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Ui;
    using SydaRio.DtmManager;
    using SydaRio.DtmManager.DtmUiMessages;
    using SydaRio.DtmManager.Gui;
    using SydaRio.DtmManager.Gui.ViewModel;
    using SydaRio.DtmManager.ParameterExposure;
    using DataSource = SydaRio.DtmManager.ParameterExposure.DataSource;
    using Telsarel.Dtm.Common.Resources;

    /// <summary>
    /// This class is the entry point for the MVVM Framework constellation.
    /// It initialize the UI functions and handles the Actions like Apply, Help ...
    /// </summary>
    public class ParameterizeFunctionViewModel : UiFunctionViewModelBase, IUiFunctionViewModel, IDisposable
    {
       
        #region member

        /// <summary>
        /// the action Id for editing
        /// </summary>
        private const int StartEditModeActionId = 28048;      

        /// <summary>
        ///  used to access the parameterization data either online or offline
        /// </summary>
        private readonly DataSource _dataSource;
       
        /// <summary>
        /// the gui factory for view model creation
        /// </summary>
        private readonly IGuiFactory _guiFactory;

        /// <summary>
        /// the manual reset event for UI
        /// </summary>
        private readonly ManualResetEventSlim _mre = new ManualResetEventSlim(true);

        /// <summary>
        /// indicates whether the DTM UI is applying changes
        /// </summary>
        private bool _applying;

        /// <summary>
        /// indicates the help status of the DTM UI
        /// </summary>
        private bool _helpIsVisible;

        /// <summary>
        /// indicates whether the DTM UI is in edit mode
        /// </summary>
        private bool _isInEditMode;
        /// <summary>
        /// false: user doesn't want to apply pending changes (message box OK button).
        /// </summary>
        private bool _okButtonPressed;

        /// <summary>
        /// The operation controller
        /// </summary>
        private IDtmOperationController _operationController;

        /// <summary>
        /// the parameterization page view model
        /// </summary>
        private ParameterizationPageVm _pageVm;

        /// <summary>
        /// indicates if the DTM is in an error state
        /// </summary>
        private bool _uiErrorState;

        /// <summary>
        /// true if current user has ENGINEER level
        /// </summary>
        private bool _userLevelIsEngineer;

        /// <summary>
        /// indicates whether the DTM UI is busy
        /// </summary>
        private bool _isBusy;

        #endregion 

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterizeFunctionViewModel" /> class.
        /// </summary>
        /// <param name="guiFactory">The gui factory for view model creation</param>
        /// <param name="dataSource">The data source.</param>
        public ParameterizeFunctionViewModel(IGuiFactory guiFactory, DataSource dataSource)
            : base(OperationMode.Parameterization, dataSource)
        {
            // The data source decides later whether the offline or online page view model is
            // created.
            _guiFactory = guiFactory;
            _dataSource = dataSource;           
            HelpPaneDataTemplateSelector = _guiFactory.CreateHelpPaneDataTemplateSelector();
        }

        #endregion

        #region Properties

        /// <summary>
        ///  gets whether the help is displayed
        /// </summary>
        public bool HelpIsVisible
        {
            get
            {
                return _helpIsVisible;
            }
        }

        /// <summary>
        /// gets the help pane data template selector
        /// </summary>
        public DataTemplateSelector HelpPaneDataTemplateSelector { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is in error state.
        /// </summary>
        public bool IsInErrorState
        {
            get
            {
                return _uiErrorState;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the DTM UI is busy.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }

            private set
            {
                // Skipping equal values avoids redundant IsBusy notifications to the busy
                // indicator.
                if (_isBusy == value)
                {
                    return;
                }

                _isBusy = value;
                InvokePropertyChanged("IsBusy");
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Disposes manual reset event slim
        /// </summary>
        public void Dispose()
        {
            // Only the reset event is released here; the page view model and operation controller
            // are not owned by this class.
            _mre.Dispose();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Handles the apply action
        /// </summary>
        public override void HandleApply()
        {
            // The flag and the reset event must both be set before the base apply sends the
            // request, so a response arriving early still finds the event reset and then signals
            // it.
            _applying = true;
            _mre.Reset();

            // locks the page so no changes can be done during apply
            _pageVm.SetIsEnabled(false);

            // With _applying set, ApplyState becomes false while in edit mode, so apply cannot be
            // triggered again until the response arrives.
            UpdateApplyState();

            base.HandleApply();
        }        

        /// <summary>
        /// Handles the close.
        /// </summary>
        public override void HandleClose()
        {
            // DTM is in error state so close can be called directly
            if (_uiErrorState)
            {
                // In error state nothing can be edited, so no pending changes are asked about.
                base.HandleClose();
                return;
            }

            if (!_isInEditMode)
            {
                // no changes done so nothing can be lost so close can be called directly
                base.HandleClose();
                return;
            }

            // An apply is already running: the later pending-changes prompt is suppressed and edit
            // mode is left once the response arrives.
            if (_applying)
            {
                _okButtonPressed = true;
                _operationController.Start(new DtmOperation(
                    "HandleClose", context => ExitEditMode()), DtmOperationExecutionType.Asynchronous);
                return;
            }

            // ApplyState is a nullable bool; only true means there are modified, valid, unapplied
            // changes.
            if (StandardActions.ApplyState == true)
            {
                _operationController.Start(new DtmOperation(
                    "HandleClose", context => CloseEditModeWithPendingChanges()), DtmOperationExecutionType.Asynchronous);
                return;
            }

            // Edit mode without applicable changes: discard the page and leave edit mode without
            // asking.
            _operationController.Start(new DtmOperation(
                "HandleClose", context => CancelEditMode()), DtmOperationExecutionType.Asynchronous);
        }

        /// <summary>
        /// Handles the custom action.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        public override void HandleCustomAction(int actionId)
        {
            if (actionId == StartEditModeActionId)
            {
                _operationController.Start(new DtmOperation(
                    "StartEditMode",
                    context =>
                    {
                        // Checked inside the operation because the error state may change between
                        // the action request and its execution.
                        if (_uiErrorState)
                        {
                            UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(
                                "errorInformation", "Error");
                            return;
                        }

                        // try to lock
                        if (!TryEnterEditMode())
                        {
                           UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(
                               UserMessages.MessageBox_DataLocked_Message,
                               UserMessages.MessageBox_DataLocked_Caption);
                        }
                    }),
                    DtmOperationExecutionType.Asynchronous);
            }
            else
            {
                base.HandleCustomAction(actionId);
            }
        }

        /// <summary>
        /// Handles the help request.
        /// </summary>
        public override void HandleHelp()
        {
            // Each help request toggles visibility; HelpState stays enabled except in error state.
            SetProperty(ref _helpIsVisible, !_helpIsVisible, "HelpIsVisible");
        }

        /// <summary>
        /// Performs the general close operation.
        /// 1. wait for other (pending) UI operations (e.g. ApplyChanges, GoOffline)
        /// 2. if there are pending changes and DTM is in editmode and user pressed OK-button, the changes are applied automatically
        ///    otherwise a message box is shown that asks for applying changes or not
        /// 3. frees resources with base class call
        /// </summary>
        /// <param name="operation">Operation performed with IDtmUserInterface.</param>
        /// <param name="progress">Dto be called from the UI class to report progress back to the DTM implementation.</param>
        public override void PerformCloseOperation(ManualDtmOperation operation, ProgressCallback progress)
        {         
            // Set first so that an apply response arriving during the wait skips base processing.
            _isClosing = true;

            // go offline or apply changes processing are in process
            // wait to complete, because some methods of DtmUi stopper (like GetFailureDefinition) need the DTM to be online or the DTM not busy
            WaitForApplyResponse();

            // is there any pending changes left
            if (StandardActions.ApplyState == true
                && !_okButtonPressed
                && !_uiErrorState
                && !ProcessingGoOfflineEvent
                && UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(StyleGuideTextResources.ParameterizeMessageBox_PendingChanges_Message,
                    StyleGuideTextResources.ParameterizeMessageBox_PendingChanges_Caption,
                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                // HandleApply resets the event again, so the second wait really waits for this
                // apply's response.
                HandleApply();

                // fix 1.3.4: wait for ApplyResponse prior to close (prevent deadlock at PA nested parameter UI: A - B - C)
                WaitForApplyResponse();
            }

            base.PerformCloseOperation(operation, progress);
        }

        /// <summary>
        /// Updates the state of the error.
        /// </summary>
        /// <param name="errorData">The error data.</param>
        public void UpdateErrorState(ErrorData errorData)
        {
            // Error data is handled on every call while in error, even when the state itself does
            // not change.
            if (errorData.IsInError)
            {
                HandleErrorData(errorData);
            }

            // Action, apply and help states are only recomputed on an actual transition.
            if (_uiErrorState == errorData.IsInError)
            {
                return;
            }

            SetProperty(ref _uiErrorState, errorData.IsInError, "IsInErrorState");

            UpdateCustomActions();
            UpdateApplyState();
            UpdateHelpState();
        }

        /// <summary>
        /// Handles the apply changes response message and sets the UI into readonly mode.
        /// </summary>
        /// <param name="applyChangesResponse">The apply changes response.</param>
        protected override void HandleApplyChangesResponse(ApplyChangesResponse applyChangesResponse)
        {
            _operationController.Start(new DtmOperation("HandleApplyChangesResponse", context =>
            {
                // fix #38751: do not handle apply changes response if we're closing the DTM
                // this could lead to no further messages to the UI (e.g. GoOffLineRequest), which we're waiting for
                try
                {
                    // During closing the base response handling is skipped, but the flags, page
                    // lock and event below are still restored.
                    if (!_isClosing)
                    {
                        // throws exceptions when receiving failure messages and not handling them within base class
                        base.HandleApplyChangesResponse(applyChangesResponse);
                    }

                    // Cleared before ApplyState is recomputed, otherwise Apply would stay
                    // disabled.
                    _applying = false;

                    // enables the page so changes can be done
                    _pageVm.SetIsEnabled(true);
                    UpdateApplyState();
                }
                finally
                {
                    // setting the _mre to signalled will return from WaitForApplyResponse which will continue the ui handling
                    _mre.Set();
                }
            }, HandleApplyChangesResponseCallback), DtmOperationExecutionType.Asynchronous);     
        }

        /// <summary>
        /// Initializes the custom actions.
        /// </summary>
        protected override void InitializeCustomActions()
        {
            UpdateCustomActions();

            // The edit action is added before the base initializes the custom actions.
            base.InitializeCustomActions();
        }

        /// <summary>
        /// Initializes the standard actions.
        /// </summary>
        protected override void InitializeStandardActions()
        {
            base.InitializeStandardActions();

            // Help is enabled after the base defaults are applied; ApplyState is then derived from
            // the current mode.
            StandardActions.HelpState = true;
            UpdateApplyState();
        }

        /// <summary>
        /// Creates the page view models.
        /// </summary>
        protected override void CreatePageViewModels()
        {
            // The view type and the view model must come from the same branch so the page shows a
            // matching pair.
            Type pageViewModelType = _dataSource == DataSource.Offline
                                         ? _guiFactory.OfflineParameterizePageViewType
                                         : _guiFactory.OnlineParameterizePageViewType;

            _pageVm = _dataSource == DataSource.Offline
                          ? _guiFactory.CreateOfflineParameterizePageVm()
                          : _guiFactory.CreateOnlineParameterizePageVm();

            PageSelector.Nodes.Add(new PageSelectorItemViewModel(
                C("Parameterisation"), pageViewModelType, _pageVm) { IsSelected = true });

            // The user level is read once; the Edit action is offered only to engineers.
            _userLevelIsEngineer =
                UserInterfaceFunctionComponent.GetUserInfo().Level == Fdt.UserInfo.UserLevel.Engineer;
        }

        /// <summary>
        /// Initialize the view model with custom code. This is called after operation controller,
        ///  pages and actions were created/initialized. Default implementation is empty.
        /// </summary>
        protected override void CustomInitialize()
        {
            base.CustomInitialize();
            // The controller exists only after base initialization; actions that start operations
            // need it set.
            _operationController = UserInterfaceFunctionComponent.DtmOperation;
        }


        /// <summary>
        /// Can be overwritten to lock Dataset for parameterization
        /// </summary>
        /// <returns>if true parameterization mode is possible</returns>
        protected virtual bool CanLockDataSet()
        {
            return true;
        }

        /// <summary>
        /// Releases the lock handle.
        /// </summary>
        protected virtual void ReleaseLockHandle()
        {                                    
        }


        /// <summary>
        /// Handles the apply changes response callback.
        /// </summary>
        /// <param name="ar">The asynchronous result.</param>
        private void HandleApplyChangesResponseCallback(IAsyncResult ar)
        {
            // exceptions are handled while trying to access the operation
            // restart of the core at explorer DTM...
            try
            {
                // End rethrows exceptions raised inside the operation; they are only logged here.
                DtmOperation.End(ar);
            }
            catch (Exception exception)
            {
                // error already handled, just write to log
                UserInterfaceFunctionComponent.Logger.LogError(this, exception, "Error occured while applying changes.");
            }
        }

        /// <summary>
        /// Wait for apply response.
        /// </summary>
        private void WaitForApplyResponse()
        {
            // IsBusy shows the busy indicator, which the view displays only after three seconds.
            IsBusy = true;
            // Waits in 20-second steps (1000 * 20 ms); after each timeout the user is asked, and
            // answering No stops waiting even though the apply has not finished.
            while (!_mre.Wait(1000 * 20) && UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(UserMessages.Parameterization_MessageBox_Wait_Message,
                    UserMessages.Parameterization_MessageBox_Wait_Caption, MessageBoxButton.YesNo)
                 != MessageBoxResult.No)
            {
                    // do nothing
            }

            IsBusy = false;
        }

        /// <summary>
        /// Tries to enter edit mode.
        /// </summary>
        /// <returns>if locking was successful</returns>
        private bool TryEnterEditMode()
        {
            if (CanLockDataSet())
            {               
                // Toggling assumes edit mode is currently off; the action is only offered when it
                // is.
                ToggleEditMode();
                return true;
            }

            return false;
        }

        /// <summary>
        ///  Exits the edit mode.
        /// </summary>
        private void ExitEditMode()
        {
            // waits for any pending apply operation to complete
            WaitForApplyResponse();
            // Toggling assumes edit mode is currently on; all callers reach this only from edit
            // mode.
            ToggleEditMode();
            ReleaseLockHandle();
        }

        /// <summary>
        /// Toggles the edit mode.
        /// </summary>
        private void ToggleEditMode()
        {
            // The flag changes before the page and actions are updated so they all read the new
            // mode.
            _isInEditMode = !_isInEditMode;

            ParameterizationPageVm parameterizationPage = PageSelector.SelectedNode.PageViewModel as ParameterizationPageVm;
            if (parameterizationPage != null)
            {
                parameterizationPage.SetEditMode(_isInEditMode);
            }

            UpdateCustomActions();
            UpdateApplyState();
        }

        /// <summary>
        /// Updates the custom actions.
        /// </summary>
        private void UpdateCustomActions()
        {
            // Engineers outside error and edit mode are the only users who see the Edit action.
            if (!_userLevelIsEngineer || _uiErrorState || _isInEditMode)
            {
                SafelyRemoveCustomAction(StartEditModeActionId);
                return;
            }

            SafelyAddActionItem(
                StartEditModeActionId, UserInterfaceLabels.CustomActions_Edit_Label, true,
                UserInterfaceLabels.CustomActions_Edit_Description);
        }

        /// <summary>
        /// Safely adds an action item.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        /// <param name="label">The label.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="description">The description.</param>
        private void SafelyAddActionItem(int actionId, string label, bool enabled, string description)
        {
            FdtList<Cynorix.Dtm.Functions.ApplicationSpecificActionItem> actionItems = CustomActions.GetActionItemSet();
            // A null action set counts as empty, so the action is added; an existing id is never
            // added twice.
            if (actionItems == null || !actionItems.Any(item => item.ActionId == actionId))
            {
                CustomActions.AddActionItem(actionId, C(label), enabled, description);
            }
        }

        /// <summary>
        /// Safely removes a custom action.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        private void SafelyRemoveCustomAction(int actionId)
        {
            FdtList<Cynorix.Dtm.Functions.ApplicationSpecificActionItem> actionItems = CustomActions.GetActionItemSet();
            if (actionItems != null && actionItems.Any(item => item.ActionId == actionId))
            {
                CustomActions.RemoveActionItem(actionId);
            }
        }

        /// <summary>
        /// Updates the apply state.
        /// </summary>
        private void UpdateApplyState()
        {
            // Outside edit mode or in error, ApplyState is null, which HandleClose treats as no
            // pending changes.
            if (_isInEditMode && !_uiErrorState)
            {
                StandardActions.ApplyState = PageSelector.IsModified && !PageSelector.HasInvalidValue && !_applying;
            }
            else
            {
                StandardActions.ApplyState = null;
            }
        }

        /// <summary>
        /// Updates the help state.
        /// </summary>
        private void UpdateHelpState()
        {
            // In error state help is set to null rather than false.
            StandardActions.HelpState = _uiErrorState ? (bool?)null : true;
        }


        /// <summary>
        /// Closes the edit mode with pending changes.
        /// </summary>
        private void CloseEditModeWithPendingChanges()
        {
            // apply action cancelled when online changed
            if (ProcessingGoOfflineEvent)
            {
                // While going offline the changes are discarded without asking.
                CancelEditMode();
                return;
            }

            // only way out of apply, cancel or edit mode really
            MessageBoxResult result = UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(
                    StyleGuideTextResources.ParameterizeMessageBox_PendingChanges_Message,
                    StyleGuideTextResources.ParameterizeMessageBox_PendingChanges_Caption,
                    MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.No);

            // Cancel leaves edit mode and changes untouched.
            if (result == MessageBoxResult.Yes)
            {
                // Apply must start before ExitEditMode, which waits for its response before
                // toggling.
                HandleApply();
                ExitEditMode();
            }

            else if (result == MessageBoxResult.No)
            {
                CancelEditMode();
            }
        }

        /// <summary>
        /// Cancels the edit mode.
        /// </summary>
        private void CancelEditMode()
        {
            // Apply = false asks for the selected page's changes to be discarded.
            SendRequestMessages(new FdtList<DtmRequestMessage>(
                      new ApplyChangesRequest(InvokeId)
                      {
                          Apply = false,
                          PageId = PageSelector.SelectedNode.PageViewModel.PageId
                      }));

            ExitEditMode();
        }


        #endregion

        #region  IUiViewModel

        /// <summary>
        /// Gets the operation mode of the function.
        /// </summary>
        /// <returns>The operation mode.</returns>
        OperationMode IUiFunctionViewModel.OperationMode
        {
            get
            {
                return OperationMode;
            }
        }

        /// <summary>
        /// Setzt alle benoetigen Werte.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">The user interface function component.</param>
        void IUiFunctionViewModel.Initialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            Initialize(userInterfaceFunctionComponent);
        }

        #endregion
    }
}
