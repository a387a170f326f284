/*
 * Drives one parameter page of a device UI, backed by online device data or offline data depending
 * on the data source given at construction. The constructor creates one control view model per
 * parameter id on the screen, then builds the displayed tree from them. InitializeAsync must run
 * before anything else, because every message to the device uses the component it stores. Public
 * actions, DTM event batches, initialization and close each hold a one-slot semaphore, so they run
 * one at a time. Edit mode starts after a lock request succeeds, and Apply is offered only while
 * editing on an undisturbed connection.
 */
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Gui.Globalization;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using Telsarel.Dtm.Common.Gui.UiFunctions.MainOperationUi.Pages;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using static Fdt.UserInfo;
using Nito.AsyncEx;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ParameterExposure = SydaRio.DtmManager.ParameterExposure;

namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    public class PageViewModelAsync : ViewModelElement, IParameterizePageVm
    {
        /// <summary>
        /// Custom action id that InvokeCustomAction reacts to and that UpdateCustomActions adds or
        /// removes.
        /// </summary>
        private const int StartEditModeActionId = 28048;
        private readonly ParameterExposure.DataSource _dataSource;
        private readonly ScreenDefinition _screenDefinition;
        private readonly IDictionary<string, ParameterControlViewModel> _controlData;
        private readonly StandardActions _standardActions = new StandardActions();
        private readonly CustomActions _customActions = new CustomActions();
        /// <summary>
        /// Created in the set state, so a close that happens before any apply does not wait.
        /// ApplyAsync resets it while a request is pending.
        /// </summary>
        private readonly AsyncManualResetEvent _applyResponseReceived = new AsyncManualResetEvent(true);
        /// <summary>
        /// Single-slot gate that serializes initialization, close, action invocations and DTM event
        /// handling.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Cancelled at close so pending device messages end and the value-changed handler stops
        /// quietly.
        /// </summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>
        /// Highest control state last pushed to the frame. It starts null so the first
        /// UpdatePageState always pushes a value.
        /// </summary>
        private ParameterState? _parameterSummaryState;
        private IUserInterfaceFunctionComponentAsync _userInterfaceFunctionComponent;
        private bool _userLevelIsEngineer;
        private bool _helpIsVisible;
        private bool _applying;
        private bool _isInEditMode;
        private bool _isClosing;
        private bool _connectionIsDisturbed;
        /// <summary>
        /// Nullable so the first reported state is never treated as unchanged.
        /// </summary>
        private CommunicationState? _communicationState;
        private bool _isEnabled = true;

        public PageViewModelAsync (
            IEnumerable<ParameterDefinition> parameterModel,
            ScreenDefinition screenDefinition,
            ParameterExposure.DataSource dataSource,
            DataTemplateSelector templateSelector,
            IScreenModelToViewModelMapping screenModelToViewModelMapping,
            DataTemplateSelector readOnlyDataTemplateSelector,
            IGuiFactory guiFactory)
        {
            _screenDefinition = screenDefinition;
            _dataSource = dataSource;

            CloseHelpCommand = new SimpleCommand(() => SetProperty(ref _helpIsVisible, false, nameof(HelpIsVisible)), true);
            // ToDictionary throws on a duplicate parameter id, and CreateControlViewModel throws
            // if an id has no definition. This must be built before CreateViewModelTree, whose
            // lookup reads _controlData.
            _controlData = _screenDefinition.ContainedParameterIds.ToDictionary(parameterId => parameterId,
                s => CreateControlViewModel(s, screenModelToViewModelMapping, parameterModel));
            // Assigned before the tree is built because CreateViewModelTree passes
            // TemplateSelector to every screen item.
            TemplateSelector = templateSelector;
            Parameters = CreateViewModelTree(screenModelToViewModelMapping);
            HelpPaneDataTemplateSelector = guiFactory.CreateHelpPaneDataTemplateSelector();
            ReadOnlyDataTemplateSelector = readOnlyDataTemplateSelector;
        }

        public DataTemplateSelector HelpPaneDataTemplateSelector
        {
            get;
        }

        public bool ConnectionIsDisturbed
        {
            get => _connectionIsDisturbed;
            private set => SetPropertySimplified(ref _connectionIsDisturbed, value);
        }

        public bool IsInEditMode
        {
            get => _isInEditMode;
            private set => SetPropertySimplified(ref _isInEditMode, value);
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            private set => SetPropertySimplified(ref _isEnabled, value);
        }

        public bool HelpIsVisible
        {
            get => _helpIsVisible;
            private set => SetPropertySimplified(ref _helpIsVisible, value);
        }

        public ICommand CloseHelpCommand
        {
            get;
        }

        public DataTemplateSelector ReadOnlyDataTemplateSelector
        {
            get;
        }

        public ObservableCollection<object> Parameters
        {
            get;
        }

        public DataTemplateSelector TemplateSelector
        {
            get;
        }

        /// <summary>
        /// Throws until InitializeAsync has stored the component, so no device message can be built
        /// before then.
        /// </summary>
        private Guid InvokeId => _userInterfaceFunctionComponent.Function.InvokeId;

        public virtual async Task InitializeAsync(IUserInterfaceFunctionComponentAsync userInterfaceFunctionComponent)
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                _userInterfaceFunctionComponent = userInterfaceFunctionComponent;
                // Only engineer users are offered the edit action (see UpdateCustomActions).
                _userLevelIsEngineer = userInterfaceFunctionComponent.GetUserInfo().Level == UserLevel.Engineer;

                _userInterfaceFunctionComponent.Function.SetDataSource(_dataSource == ParameterExposure.DataSource.Online ? Cynorix.Dtm.Ui.DataSource.Online : Cynorix.Dtm.Ui.DataSource.Offline);

                if (_dataSource == ParameterExposure.DataSource.Online)
                {
                    // Online pages ask the device side to set up these parameter ids. The reply
                    // supplies the initial communication state and the lock state.
                    var response = (InitOnlineUiResponse)await _userInterfaceFunctionComponent.DtmUiMessaging.SendMessageAsync(new InitOnlineUiRequest(InvokeId, _screenDefinition.ContainedParameterIds), cancellationToken: _cts.Token).ConfigureAwait(false);
                    UpdateCommunicationState(response.CommunicationState);

                    if (response.DeviceLockState == DeviceLockState.LockedByOtherDtm)
                    {
                        // Another DTM holds the device lock, so the data source set a moment
                        // earlier is replaced with the locked variant.
                        _userInterfaceFunctionComponent.Function.SetDataSource(Cynorix.Dtm.Ui.DataSource.DeviceLocked);
                    }
                }

                await RefreshControlDataAsync();
                SetupStandardActions();
                SetupCustomActions();
                // Subscribed last, while the semaphore is still held, so event batches wait until
                // initialization has finished.
                _userInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += HandleDtmSpecificEvents;
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public async Task PerformCloseOperationAsync(IProgress<Fdt.ProgressInfo> progress)
        {
            // Unsubscribes and sets the closing flag before taking the semaphore. New event
            // batches stop arriving, and code already running sees the flag.
            _userInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= HandleDtmSpecificEvents;
            _isClosing = true;

            await _semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                // Waits for any pending apply to finish before cancelling the token, so that
                // apply's response is not cut off. Exceptions are swallowed so closing always
                // completes.
                await _applyResponseReceived.WaitAsync().ConfigureAwait(false);
                _cts.Cancel();
            }
            catch
            {
                // ignored
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public async void InvokeStandardAction(StandardActionId action)
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                switch (action)
                {
                    case StandardActionId.Close:
                        _userInterfaceFunctionComponent.Function.SendCloseRequest();
                        break;
                    case StandardActionId.Apply:
                        // Runs inside the semaphore, so events and other actions wait until the
                        // apply round trip and refresh are done.
                        await ApplyAsync(apply: true);
                        break;
                    case StandardActionId.Help:
                        HelpIsVisible = !HelpIsVisible;
                        break;
                }
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public async void InvokeCustomAction(int actionId)
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                if (actionId == StartEditModeActionId)
                {
                    // Disabled first so the user cannot trigger a second lock request. It is
                    // enabled again only after a refused lock.
                    _customActions.SetEnabled(StartEditModeActionId, false);

                    if (ConnectionIsDisturbed)
                    {
                        await _userInterfaceFunctionComponent.FrameUi.ShowMessageBoxAsync(UserMessages.MessageBox_ConnectionDisturbed_Message,
                            UserMessages.MessageBox_ConnectionDisturbed_Caption).ConfigureAwait(false);
                        return;
                    }

                    // Asks the device side for the data lock. Any reply that is not a
                    // LockDataResponseMessage is treated as an ErrorResponse, and its description
                    // goes into the message box.
                    var response = await _userInterfaceFunctionComponent.DtmUiMessaging.SendMessageAsync(
                        new LockDataRequestMessage(InvokeId, true), cancellationToken: _cts.Token).ConfigureAwait(false);

                    if (response is LockDataResponseMessage)
                    {
                        // Entering edit mode also removes the edit action and recomputes the Apply
                        // state through ToggleEditMode.
                        ToggleEditMode();
                    }
                    else
                    {
                        var errorResponse = (ErrorResponse)response;
                        await _userInterfaceFunctionComponent.FrameUi.ShowMessageBoxAsync(
                            string.Format(UserMessages.MessageBox_NoWriteAccess, errorResponse.ErrorDescription),
                            UserMessages.MessageBox_NoWriteAccess_Caption).ConfigureAwait(false);
                        _customActions.SetEnabled(StartEditModeActionId, true);
                    }
                }
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Updates only the ids this page owns and ignores any others in the reply. It then
        /// recomputes the page summary. Any exception is logged, not thrown.
        /// </summary>
        protected virtual void UpdateControlData(Dictionary<string, ParameterUiInfo> parameterUiInfos)
        {
            try
            {
                foreach (var parameterUiInfo in parameterUiInfos)
                {
                    if (_controlData.TryGetValue(parameterUiInfo.Key, out var controlViewModelToUpdate))
                    {
                        controlViewModelToUpdate.Update(parameterUiInfo.Value);
                    }
                }

                UpdatePageState();
            }
            catch (Exception ex)
            {
                _userInterfaceFunctionComponent.Logger.LogError(GetType().Name, ex, ex.Message);
            }
        }

        /// <summary>
        /// Processes a whole batch under the semaphore, one message at a time in order, so
        /// refreshes and lock handling never overlap.
        /// </summary>
        private async void HandleDtmSpecificEvents(FdtList<DtmEventMessage> eventMessages)
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                foreach (var message in eventMessages)
                {
                    await HandleEventMessageAsync(message);
                }
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private Task HandleEventMessageAsync(DtmEventMessage dtmEventMessage)
        {
            if (dtmEventMessage is CommunicationStateChangedEventMessage communicationStateChangedEventMessage)
            {
                // Offline pages ignore connection changes, so ConnectionIsDisturbed stays false
                // for them.
                if (_dataSource == ParameterExposure.DataSource.Online)
                {
                    UpdateCommunicationState(communicationStateChangedEventMessage.CommunicationState);
                }

                return Task.CompletedTask;
            }

            if (dtmEventMessage is LockStateChangedEventMessage lockStateChangedEventMessage)
            {
                return HandleLockStateChangedEventAsync(lockStateChangedEventMessage);
            }

            // Refreshes only when the update kind matches this page's data source, so an offline
            // page ignores online parameter changes and the reverse.
            if ((_dataSource == ParameterExposure.DataSource.Offline && dtmEventMessage is OfflineDataUpdateMessage) ||
                (_dataSource == ParameterExposure.DataSource.Online && dtmEventMessage is OnlineParametersChangedEventData))
            {
                return RefreshControlDataAsync();
            }

            return Task.CompletedTask;
        }

        private async Task HandleLockStateChangedEventAsync(LockStateChangedEventMessage lockStateChangedEventMessage)
        {
            var dataSource = lockStateChangedEventMessage.DeviceLockState == DeviceLockState.LockedByOtherDtm
                ? Cynorix.Dtm.Ui.DataSource.DeviceLocked
                : Cynorix.Dtm.Ui.DataSource.Online;

            // Only online pages switch between DeviceLocked and Online. An offline page keeps its
            // data source.
            if (_dataSource == ParameterExposure.DataSource.Online)
            {
                _userInterfaceFunctionComponent.Function.SetDataSource(dataSource);
            }

            // Losing the lock while editing leaves edit mode. ApplyAsync is called with apply
            // false, then this page's lock is released, then edit mode is toggled off.
            if (_isInEditMode && lockStateChangedEventMessage.DeviceLockState != DeviceLockState.LockedByThisDtm)
            {
                await ApplyAsync(apply: false);

                await _userInterfaceFunctionComponent.DtmUiMessaging.SendMessageAsync(
                    new LockDataRequestMessage(InvokeId, false));

                ToggleEditMode();
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Any control's State change can change the maximum, so the page summary is
            // recomputed.
            if (args.PropertyName == nameof(ParameterControlViewModel.State))
            {
                UpdatePageState();
            }
        }

        private async void HandleParameterValueChanged(object sender, ParameterValueChangedEventArgs args)
        {
            var eventSender = (ParameterControlViewModel)sender;
            var messages = new FdtList<DtmRequestMessage>();

            // Sends the new value and a read-back in one batch. The read-back sits at index 1,
            // which is why responses[1] is cast to GetControlDataResponse.
            var setControlDataRequestMessage = new SetControlDataRequest(InvokeId)
            {
                Id = eventSender.Id,
                Value = eventSender.GetParameterValue()
            };

            messages.Add(setControlDataRequestMessage);

            var getControlDataRequestMessage = CreateGetControlDataRequest();
            messages.Add(getControlDataRequestMessage);

            try
            {
                var responses = await _userInterfaceFunctionComponent.DtmUiMessaging.SendMessagesAsync(messages, cancellationToken: _cts.Token);
                var response = (GetControlDataResponse)responses[1];

                UpdateControlData(response.ParameterInfos);
            }
            catch (OperationCanceledException)
            {
                // ignored, the page is closing
            }
            catch (Exception ex)
            {
                _userInterfaceFunctionComponent.Logger.LogError(GetType().Name, ex, ex.Message);
            }
        }

        /// <summary>
        /// apply true asks the device side to take the pending changes, and false sends the same
        /// request with Apply cleared. While it runs, the page is disabled and Apply shows as
        /// unavailable.
        /// </summary>
        private async Task ApplyAsync(bool apply)
        {
            try
            {
                _applying = true;
                _applyResponseReceived.Reset();

                IsEnabled = false;
                UpdateApplyState();

                var applyRequest = new ApplyChangesRequest(InvokeId) { Apply = apply };
                var response = await _userInterfaceFunctionComponent.DtmUiMessaging.SendMessageAsync(applyRequest, cancellationToken: _cts.Token);

                // Refreshes only on a success reply and not during close, because the token is
                // about to be cancelled.
                if (response is ApplyChangesResponse && !_isClosing)
                {
                    await RefreshControlDataAsync();
                }
            }
            finally
            {
                _applying = false;

                IsEnabled = true;
                UpdateApplyState();
                _applyResponseReceived.Set();
            }
        }

        private ParameterControlViewModel CreateControlViewModel(
            string parameterId,
            IScreenModelToViewModelMapping screenModelToViewModelMapping,
            IEnumerable<ParameterDefinition> parameterModel)
        {
            // First throws when the screen names an id that the parameter model does not define.
            var parameterDefinition = parameterModel.First(definition => definition.Id == parameterId);
            var controlViewModel = screenModelToViewModelMapping.CreateControlViewModel(parameterDefinition);

            controlViewModel.PropertyChanged += HandleViewModelPropertyChanged;
            controlViewModel.ParameterValueChanged += HandleParameterValueChanged;

            return controlViewModel;
        }

        private ObservableCollection<object> CreateViewModelTree(IScreenModelToViewModelMapping screenModelToViewModelMapping)
        {
            // Top-level screen items become view models at level 1. Nested parameter ids are
            // resolved through _controlData.
            return new ObservableCollection<object>(_screenDefinition.Children.Select(item =>
                screenModelToViewModelMapping.ScreenItemToViewModel(item, id => _controlData[id],
                    TemplateSelector, screenModelToViewModelMapping, 1)).ToList());
        }

        private void UpdatePageState()
        {
            // Takes the highest ParameterState, so the enum's ordering decides which state wins.
            // Max throws on a page with no parameters. From UpdateControlData that exception is
            // caught and logged.
            var summaryState = _controlData.Values.Max(parameter => parameter.State);

            if (_parameterSummaryState != summaryState)
            {
                _parameterSummaryState = summaryState;

                // The new state is still recorded, but the frame is not touched while closing.
                if (_isClosing)
                {
                    return;
                }

                _userInterfaceFunctionComponent.Function.SetParametersSummaryState(GetFdt2ParameterState(summaryState));
                RefreshApplyState();
            }
        }

        private async Task RefreshControlDataAsync()
        {
            var request = CreateGetControlDataRequest();
            var response = (GetControlDataResponse)await _userInterfaceFunctionComponent.DtmUiMessaging.SendMessageAsync(request, cancellationToken: _cts.Token);
            UpdateControlData(response.ParameterInfos);
        }

        private GetControlDataRequest CreateGetControlDataRequest()
        {
            return new GetControlDataRequest(InvokeId) { ParameterIds = _screenDefinition.ContainedParameterIds };
        }

        private void UpdateCommunicationState(CommunicationState communicationState)
        {
            // Repeated reports of the same state are ignored, so actions are not rebuilt on every
            // event.
            if (_communicationState == communicationState)
            {
                return;
            }

            _communicationState = communicationState;
            ConnectionIsDisturbed = _communicationState == CommunicationState.Disturbed;
            UpdateCustomActions();
            UpdateApplyState();

            // Help gets a null state while the connection is disturbed and true otherwise.
            _standardActions.HelpState = ConnectionIsDisturbed ? null : (bool?)true;
        }

        private void ToggleEditMode()
        {
            IsInEditMode = !IsInEditMode;
            UpdateCustomActions();
            UpdateApplyState();
        }

        private void UpdateCustomActions()
        {
            var actions = _customActions.GetActionItemSet();

            // The edit action is removed for non-engineers, during disturbance, or while already
            // editing. Otherwise it is added if absent. The Any and All checks keep it from being
            // added twice.
            if (!_userLevelIsEngineer || ConnectionIsDisturbed || _isInEditMode)
            {
                if (actions != null && actions.Any(item => item.ActionId == StartEditModeActionId))
                {
                    _customActions.RemoveActionItem(StartEditModeActionId);
                }
            }
            else if (actions == null || actions.All(item => item.ActionId != StartEditModeActionId))
            {
                _customActions.AddActionItem(StartEditModeActionId, new GuiResourceToken(UserInterfaceLabels.CustomActions_Edit_Label), true, UserInterfaceLabels.CustomActions_Edit_Description);
            }
        }

        private void UpdateApplyState()
        {
            // Outside edit mode or while disturbed, Apply is null. Otherwise it is true only when
            // the summary is Edited and no apply is running. For example, in edit mode, connected,
            // with Edited summary, it is true, and it is false while ApplyAsync runs.
            _standardActions.ApplyState = _isInEditMode && !ConnectionIsDisturbed
                ? _parameterSummaryState == ParameterState.Edited && !_applying
                : (bool?)null;
        }

        /// <summary>
        /// Converts the page's highest ParameterState into the frame's summary state. Edited
        /// becomes Active, FatalValidation becomes Error, and Warning stays Warning. Every other
        /// value, including ones not listed, falls back to ReadOnly.
        /// </summary>
        private static ParametersSummaryState GetFdt2ParameterState(ParameterState summaryState)
        {
            var parameterState = ParametersSummaryState.ReadOnly;

            switch (summaryState)
            {
                case ParameterState.NotApplicable:
                case ParameterState.Unpowered:
                    parameterState = ParametersSummaryState.ReadOnly;
                    break;
                case ParameterState.Edited:
                    parameterState = ParametersSummaryState.Active;
                    break;
                case ParameterState.FatalValidation:
                    parameterState = ParametersSummaryState.Error;
                    break;
                case ParameterState.Warning:
                    parameterState = ParametersSummaryState.Warning;
                    break;
            }

            return parameterState;
        }

        private void SetupStandardActions()
        {
            _standardActions.CloseState = true;
            // Apply starts as null because the page opens outside edit mode.
            _standardActions.ApplyState = null;
            _standardActions.HelpState = true;
            _userInterfaceFunctionComponent.Function.SetStandardActions(_standardActions.GetActionItemSet());
            // Subscribed after the first push, so later changes to any action state are forwarded
            // automatically.
            _standardActions.ActionItemSetChanged += HandleStandardActionsChanged;
        }

        private void HandleStandardActionsChanged(object sender, EventArgs e)
        {
            // Not forwarded during close, and errors from the frame are ignored, so a state change
            // never throws out of the setter that raised it.
            if (!_isClosing)
            {
                try
                {
                    _userInterfaceFunctionComponent.Function.SetStandardActions(_standardActions.GetActionItemSet());
                }
                catch
                {
                    //do nothing
                }
            }
        }

        private void SetupCustomActions()
        {
            // Decides first whether the edit action belongs in the set, so the first push already
            // contains the right items.
            UpdateCustomActions();
            _userInterfaceFunctionComponent.Function.SetCustomActions(_customActions.GetActionItemSet());
            _customActions.ActionItemSetChanged += HandleCustomActionsChanged;
        }

        private void HandleCustomActionsChanged(object sender, EventArgs e)
        {
            if (!_isClosing)
            {
                try
                {
                    _userInterfaceFunctionComponent.Function.SetCustomActions(_customActions.GetActionItemSet());
                }
                catch
                {
                    //do nothing
                }
            }
        }

        private void RefreshApplyState()
        {
            // A null Apply state means edit mode is off or the connection is disturbed. Leaving it
            // null keeps a summary change from turning Apply back on. Unlike UpdateApplyState,
            // this does not look at _applying.
            if (_standardActions.ApplyState == null)
            {
                return;
            }

            _standardActions.ApplyState = _parameterSummaryState == ParameterState.Edited;
        }

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters need not pass it.
        /// </summary>
        private void SetPropertySimplified<T>(ref T backingField, T newValue, [CallerMemberName] string propertyName = null)
        {
            SetProperty(ref backingField, newValue, propertyName);
        }
    }
}
