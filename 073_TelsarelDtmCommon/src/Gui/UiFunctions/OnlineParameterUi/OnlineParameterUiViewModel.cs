using System;
using System.Linq;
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

namespace Telsarel.Dtm.Common.Gui.UiFunctions.OnlineParameterUi

    {
    /// <summary>
    /// View model for online parameter editing; it works like the offline one but also closes when
    /// the device goes offline and reacts to the error state.
    /// </summary>
    public class OnlineParameterUiViewModel : UiFunctionViewModelBase, IUiFunctionViewModel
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

        public OnlineParameterUiViewModel(Func<PageViewModel> pageVmCreator,
            DataTemplateSelector helpPaneDatatemplateSelector)
            : base(OperationMode.BlockMode, SydaRio.DtmManager.ParameterExposure.DataSource.Online)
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
            base.HandleApply();
        }

        /// <summary>
        ///     In this function, you implement your own algorithm to close the application.
        /// </summary>
        public override void HandleClose()
        {
            if (!_isInEditMode)
            {
                _isClosing = true;
                base.HandleClose();
            }
            else
            {
                // An apply is already in flight: leaving edit mode waits for its response, and the
                // flag suppresses the close prompt.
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
            // In the error state help is forced hidden rather than toggled.
            if (IsInErrorState)
            {
                HelpIsVisible = false;
                return;
            }
            else
            {
                HelpIsVisible = !HelpIsVisible;
            }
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

            // A close can arrive mid-apply; waiting keeps state from being read before the
            // response, with a five second timeout that throws.
            WaitForApplyResponse();

            if (StandardActions.ApplyState == true
                && !_okButtonPressed
                && !ProcessingGoOfflineEvent
                && UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(
                    StyleGuideTextResources.ParameterizeMessageBox_PendingChanges_Message,
                    StyleGuideTextResources.ParameterizeMessageBox_PendingChanges_Caption,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                HandleApply();
                WaitForApplyResponse();
            }
            base.PerformCloseOperation(operation, progress);
        }

        /// <summary>
        ///     For the initial data upload, nothing must be done here
        /// </summary>
        protected override void ConfigInitialUpload()
        {
            // no operation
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
            var applyChangesResponseOperation = new DtmOperation("HandleApplyChangesResponse",
                context =>
                {
                    // While closing, the base response handling is skipped so the closing UI is
                    // not updated.
                    if (!_isClosing)
                        base.HandleApplyChangesResponse(applyChangesResponse);
                    _applying = false;
                    _okButtonPressed = false;
                    // Releases any WaitForApplyResponse caller after the flags are cleared, so a
                    // released waiter sees the apply as finished.
                    _mre.Set();
                    return;
                });
            UserInterfaceFunctionComponent.DtmOperation.Start(applyChangesResponseOperation,
                Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.BlockUserContextAndUserInterface);           
        }

        /// <summary>
        /// Handle DTM specific events
        /// ---------------------------
        /// These events are sent by the DTM AP through the use of SendUserInterfaceEvent - in case
        /// the events are sent to the UI of the function. The events are available as DtmEventMessage
        /// in a FdtList. These events are read out and processed here. For implementing the event there
        /// is a DTM AP Framework interface. All events are derived from the DtmEventMessage class.
        /// =============================================================================
        /// </summary>
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventmessages)
        {
            //This DTM event is triggered when the DTM goes offline
            //and the function is still running. The UI wants to close
            //the function.
            if (eventmessages.Any(message => message is DtmGoOfflineEventData))
            {
                // Set before the close request so the prompts in PerformCloseOperation and
                // CloseEditModeWithPendingChanges are skipped for this close.
                ProcessingGoOfflineEvent = true;
                UserInterfaceFunctionComponent.Function.SendCloseRequest();
            }

            base.HandleDtmSpecificEvent(eventmessages);
        }

        /// <summary>
        ///     Initialises the custom actions that are available in your function UI.
        ///     This method is called within the implementation InitializeCore.
        ///     Override this method to add or modify the custom actions.
        ///     =============================================================================
        /// </summary>
        protected override void InitializeCustomActions()
        {
            UpdateCustomActions();
            base.InitializeCustomActions();
        }

        /// <summary>
        ///     Initializes the available standard actions for this user interface. To add or remove
        ///     standard actions, override this method and remove the calls to the base implementation.
        ///     This method is called within the implementation InitializeCore. You should not call the
        ///     NotifyActionsUpdated method inside this method because it is already called by InitializeCore.
        ///     =============================================================================
        /// </summary>
        protected override void InitializeStandardActions()
        {
            base.InitializeStandardActions();
            StandardActions.HelpState = true;
            UpdateApplyState();
        }

        /// <summary>
        ///     Override this method to implement a custom initialization of your user interface.
        /// </summary>
        protected override void CustomInitialize()
        {
            base.CustomInitialize();
            // Both is requested as the data source for this online view.
            UserInterfaceFunctionComponent.Function.SetDataSource(Cynorix.Dtm.Ui.DataSource.Both);
        }

        private void CancelEditMode()
        {
            SendRequestMessages(new FdtList<DtmRequestMessage>
            {
                new ApplyChangesRequest(InvokeId)
                {
                    // Apply = false asks the device side to drop the changes of the selected page
                    // instead of writing them.
                    Apply = false,
                    PageId = PageSelector.SelectedNode.PageViewModel.PageId
                }
            });
            ExitEditMode();
        }

        private void CloseEditModeWithPendingChanges()

        {
            // During a go-offline close nothing is shown or sent, and edit mode is left as it is.
            if (!ProcessingGoOfflineEvent)
            {
                var result = UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(
                    StyleGuideTextResources.ParameterizeMessageBox_PendingChanges_Message,
                    StyleGuideTextResources.ParameterizeMessageBox_PendingChanges_Caption,
                    MessageBoxButton.YesNoCancel,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);

                if (result == MessageBoxResult.Yes)
                {
                    HandleApply();
                    ExitEditMode();
                    return;
                }
                // Cancel falls through both checks and keeps the user in edit mode with the
                // changes intact.
                if (result == MessageBoxResult.No)
                    CancelEditMode();
            }
        }

        public void EnterErrorMode()
        {
            if (_isInEditMode)
            {
                // An apply that will not be answered in the error state is treated as finished
                // here, so the wait in ExitEditMode returns at once instead of timing out.
                if(_applying)
                {
                    _applying = false;
                    _okButtonPressed = false;
                    _mre.Set();
                }
               // Leaving edit mode in the error state re-runs UpdateCustomActions, which adds no
               // edit action while IsInErrorState is true.
               ExitEditMode();                
            }
            else
            {
                // Outside edit mode the edit action is removed only if the user level could have
                // added it and an action set exists.
                if (_userinfo.Level != UserInfo.UserLevel.NA && CustomActions.GetActionItemSet() != null)
                {
                    CustomActions.RemoveActionItem(0);
                }
            }
        }

        /// <summary>
        /// Adds the edit action back after an error, again only for users above level NA.
        /// </summary>
        public void ExitErrorMode()
        {
            if (_userinfo.Level != UserInfo.UserLevel.NA)
            {
                CustomActions.AddActionItem(0,
                    C(UserInterfaceLabels.ParameterizeWorkingMode_Edit),
                    true);
                CustomActions.SetDescriptor(0, "Edit Mode");
            }
        }
        private void ExitEditMode()
        {
            WaitForApplyResponse();
            ToggleEditMode();
        }

        private void ToggleEditMode()
        {
            _isInEditMode = !_isInEditMode;
            var viewModel = PageSelector.SelectedNode.PageViewModel as ParameterisationPageVm;
            if (viewModel != null)
                viewModel.IsInEditMode = _isInEditMode;
            UpdateCustomActions();
            UpdateApplyState();
        }

        /// <summary>
        /// Apply is offered only when something changed and nothing is invalid; outside edit mode
        /// the state is null.
        /// </summary>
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
                    CustomActions.RemoveActionItem(0);
                }
                else
                {
                    var page = PageSelector.SelectedNode.PageViewModel;
                    // In the error state the edit action is withheld; ExitErrorMode adds it back.
                    if (!IsInErrorState)
                    {
                        CustomActions.AddActionItem(0,
                            C(UserInterfaceLabels.ParameterizeWorkingMode_Edit),
                            true);
                        CustomActions.SetDescriptor(0, "Edit Mode");
                    }
                }
            }            
        }

        private void WaitForApplyResponse()
        {
            // Wait(5000) returns false on timeout; checking IsSet afterwards still accepts a set
            // that came in just after the wait ended.
            _mre.Wait(5000);
            if (!_mre.IsSet)
            {
                throw new TimeoutException(
                    "Waited for 5 seconds for apply response message. Throwing exception due to timeout.");
            }
        }
    }
}
