using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.Gui.UiFunctions.Parameterisation;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.OfflineParameterUi

    {
    /// <summary>
    /// View model for offline parameter editing: the user enters edit mode through custom action 0,
    /// then applies, discards or is prompted about pending changes when closing.
    /// </summary>
    public class OfflineParameterUiViewModel : UiFunctionViewModelBase, IUiFunctionViewModel
    {
        /// <summary>
        /// Starts signalled so waits return at once when no apply is outstanding; HandleApply
        /// resets it and the apply-changes response sets it again.
        /// </summary>
        private readonly ManualResetEventSlim _mre = new ManualResetEventSlim(true);
        private readonly Func<PageViewModel> _pageVmCreator;
        private bool _applying;
        private bool _helpisVisible;
        private bool _isClosing;
        private bool _isInEditMode;
        private bool _okButtonPressed;
        private UserInfo _userinfo;

        public OfflineParameterUiViewModel(Func<PageViewModel> pageVmCreator,
            DataTemplateSelector helpPaneDatatemplateSelector)
            : base(OperationMode.BlockMode, SydaRio.DtmManager.ParameterExposure.DataSource.Offline)
        {
            _pageVmCreator = pageVmCreator;
            HelpPaneDataTemplateSelector = helpPaneDatatemplateSelector;

            _helpisVisible = false;
            _applying = false;
            _isInEditMode = false;
            _okButtonPressed = false;
            _isClosing = false;
            _userinfo = new UserInfo();
            _userinfo.Level = UserInfo.UserLevel.NA;
        }

        public bool HelpIsVisible
        {
            get => _helpisVisible;
            set
            {
                _helpisVisible = value;
                InvokePropertyChanged("HelpIsVisible");
            }
        }

        public DataTemplateSelector HelpPaneDataTemplateSelector { get; }

        public void Dispose()
        {
            _mre.Dispose();
        }

        /// <summary>
        ///     In this function, you implement your own algorithm to start changes. If you would not apply the changes
        ///     in this way, which means that you are not calling the function
        ///     SendChangesRequestMessages(), then you must replace this function with a checking dummy one. Other way is,
        ///     if you do not want to support this button, then comment this function out, and implement the empty one.
        /// </summary>
        public override void HandleApply()
        {
            _applying = true;
            _mre.Reset();
            // The event is reset before the base apply sends its request, so a fast response
            // cannot set it before the reset and leave later waits blocked until the timeout.
            base.HandleApply();
        }

        /// <summary>
        ///     In this function, you implement your own algorithm to close the application.
        /// </summary>
        public override void HandleClose()
        {
            // Outside edit mode there is nothing to confirm, so the close goes straight to the
            // base handler.
            if (!_isInEditMode)
            {
                _isClosing = true;
                base.HandleClose();
            }
            else
            {
                // An apply is already in flight: leaving edit mode waits for its response, and the
                // flag suppresses the pending-changes prompt in PerformCloseOperation.
                if (_applying)
                {
                    _okButtonPressed = true;
                    var checkDataChangesOperation = new DtmOperation("HandleClose",
                        context =>
                        {
                            ExitEditMode();
                            return;
                        });
                    UserInterfaceFunctionComponent.DtmOperation.Start(checkDataChangesOperation,
                        Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.BlockUserContextAndUserInterface);
                }
                else if (StandardActions.ApplyState == true)
                {
                    var checkDataChangesOperation = new DtmOperation("HandleClose",
                           context =>
                           {
                               CloseEditModeWithPendingChanges();
                               return;
                           });
                    UserInterfaceFunctionComponent.DtmOperation.Start(checkDataChangesOperation,
                        Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.BlockUserContextAndUserInterface);
                }
                else
                {
                    // No valid pending changes: the edit is discarded on the device side before
                    // edit mode is left.
                    var checkDataChangesOperation = new DtmOperation("HandleClose",
                        context =>
                        {
                            CancelEditMode();
                            return;
                        });
                    UserInterfaceFunctionComponent.DtmOperation.Start(checkDataChangesOperation,
                        Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.BlockUserContextAndUserInterface);
                }
            }
        }

        /// <summary>
        ///     Handles the function-specific actions called from WPF controls that are
        ///     defined by CustomAction (besides CanExecute property) with passing the command
        ///     parameter directly as actionId. This function is so specified to the view model
        ///     that handles the functionality called by these actions.
        /// </summary>
        /// <param name="actionId">The identifier of action to be handled. Send by this parameter.</param>
        public override void HandleCustomAction(int actionId)
        {
            if (actionId == 0)
                ToggleEditMode();
        }

        public override void HandleHelp()
        {
            HelpIsVisible = !HelpIsVisible;
        }

        /// <summary>
        /// Performs a close operation on the function.
        /// Do not send any messages here and do not change the state of the function.
        /// This method is only called, when close is allowed. Closing is not allowed
        /// during any asynchronous operations in TNR 2.0.
        /// =============================================================================
        /// </summary>
        public override void PerformCloseOperation(
            ManualDtmOperation operation,
            ProgressCallback progress)
        {
            _isClosing = true;

            // A close can arrive while an apply is outstanding; waiting here keeps ApplyState and
            // the flags from being read mid-apply, and throws after five seconds without a
            // response.
            WaitForApplyResponse();

            // The prompt defaults to No, so dismissing it discards rather than applies the
            // changes.
            if (StandardActions.ApplyState == true
                && !_okButtonPressed
                && UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(
                    StyleGuideTextResources.ParameterizeMessageBox_PendingChanges_Message,
                    StyleGuideTextResources.ParameterizeMessageBox_PendingChanges_Caption,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                HandleApply();
                // Blocks until the apply answer arrives so the base close does not run before the
                // device has taken the values.
                WaitForApplyResponse();
            }
            base.PerformCloseOperation(operation, progress);
        }

        /// <summary>
        ///     In this function you must create all of your PageViewModels.
        /// </summary>
        protected override void CreatePageViewModels()
        {
            PageSelector.Nodes.Add(new PageSelectorItemViewModel(C("Parameterisation"),
                typeof (ParameterisationPage), _pageVmCreator()) {IsSelected = true});
        }

        protected override void HandleApplyChangesResponse(
            ApplyChangesResponse applyChangesResponse)
        {
            // Runs in a blocking operation so the flag reset and the signal happen in the user
            // context, after the base handling.
            var applyChangesResponseOperation = new DtmOperation("HandleApplyChangesResponse",
                context =>
                {
                    // While closing, the base response handling is skipped so the closing UI is
                    // not updated.
                    if (!_isClosing)
                        base.HandleApplyChangesResponse(applyChangesResponse);
                    _applying = false;
                    _okButtonPressed = false;
                    // Releases any WaitForApplyResponse caller; this must come after the flags are
                    // cleared so a released waiter sees the apply as finished.
                    _mre.Set();
                    return;
                });
            UserInterfaceFunctionComponent.DtmOperation.Start(applyChangesResponseOperation,
                Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.BlockUserContextAndUserInterface);            
        }

        /// <summary>
        /// Initialises the custom actions that are available in your function UI.
        /// This method is called within the implementation InitializeCore.
        /// Override this method to add or modify the custom actions.
        /// =============================================================================
        /// </summary>
        protected override void InitializeCustomActions()
        {
            UpdateCustomActions();
            base.InitializeCustomActions();
        }

        /// <summary>
        /// Initializes the available standard actions for this user interface. To add or remove
        /// standard actions, override this method and remove the calls to the base implementation.
        /// This method is called within the implementation InitializeCore. You should not call the
        /// NotifyActionsUpdated method inside this method because it is already called by InitializeCore.
        /// =============================================================================
        /// </summary>
        protected override void InitializeStandardActions()
        {
            base.InitializeStandardActions();
            StandardActions.HelpState = true;
            // Outside edit mode ApplyState is null, so on start-up the apply button is shown in
            // its neutral state.
            UpdateApplyState();
        }

        private void CancelEditMode()
        {
            // Apply = false asks the device side to drop the changes of the selected page instead
            // of writing them.
            SendRequestMessages(new FdtList<DtmRequestMessage>
            {
                new ApplyChangesRequest(InvokeId)
                {
                    Apply = false,
                    PageId = PageSelector.SelectedNode.PageViewModel.PageId
                }
            });
            ExitEditMode();
        }

        private void CloseEditModeWithPendingChanges()
        {
            var result = UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(
                StyleGuideTextResources.ParameterizeMessageBox_PendingChanges_Message,
                StyleGuideTextResources.ParameterizeMessageBox_PendingChanges_Caption,
                MessageBoxButton.YesNoCancel,
                MessageBoxImage.Question,
                MessageBoxResult.No);

            // Cancel falls through both checks and keeps the user in edit mode with the changes
            // intact.
            if (result == MessageBoxResult.Yes)
            {
                HandleApply();
                // ExitEditMode waits for the apply response started just above before toggling the
                // mode.
                ExitEditMode();
                return;
            }
            if (result == MessageBoxResult.No)
                CancelEditMode();
        }

        /// <summary>
        /// Waits for any outstanding apply before toggling, so edit mode is never left while a
        /// write is in progress.
        /// </summary>
        private void ExitEditMode()
        {
            WaitForApplyResponse();
            ToggleEditMode();
        }

        /// <summary>
        /// Edit mode is flipped, not set, so callers must only call this from the matching state;
        /// the page, custom actions and apply state are then brought in line.
        /// </summary>
        private void ToggleEditMode()
        {
            _isInEditMode = !_isInEditMode;
            var viewModel = PageSelector.SelectedNode.PageViewModel as ParameterisationPageVm;
            if (viewModel != null)
                viewModel.IsInEditMode = _isInEditMode;
            UpdateCustomActions();
            UpdateApplyState();            
        }

        private void UpdateApplyState()
        {
            if (_isInEditMode)
                StandardActions.ApplyState = PageSelector.IsModified && !PageSelector.HasInvalidValue;
            else
                StandardActions.ApplyState = null;
        }

       

        private void UpdateCustomActions()
        {
            _userinfo = UserInterfaceFunctionComponent.GetUserInfo();
            // Users at level NA never get the edit action, so they cannot enter edit mode.
            if (_userinfo.Level != UserInfo.UserLevel.NA)
            {
                if (_isInEditMode)
                {
                    // While editing, the edit action is removed so the mode cannot be toggled a
                    // second time; closing is the way out.
                    CustomActions.RemoveActionItem(0);
                }
                else
                {
                    CustomActions.AddActionItem(0,
                        C(UserInterfaceLabels.ParameterizeWorkingMode_Edit),
                        true);
                    CustomActions.SetDescriptor(0, "Edit Mode");
                }
            }                        
        }

        private void WaitForApplyResponse()
        {
            // Wait(5000) returns false on timeout, and IsSet is checked afterwards, so a late set
            // between the two still counts as success.
            _mre.Wait(5000);
            if (!_mre.IsSet)
            {
                throw new TimeoutException(
                    "Waited for 5 seconds for apply response message. Throwing exception due to timeout.");
            }

        }
    }
}
