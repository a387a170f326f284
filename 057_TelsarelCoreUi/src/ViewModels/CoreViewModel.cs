namespace Telsarel.Core.Ui.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using DataAccess.Interfaces;
    using DataAccess.Messages;
    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Functions;
    using Cynorix.Dtm.Ui;
    using static Fdt.UserInfo;
    using JetBrains.Annotations;
    using Shared;
    using Shared.Interfaces;
    using Unme.Common;
    using Interfaces;
    using Properties;

    /// <summary>
    /// Defines the <see cref="CoreViewModel" />.
    /// </summary>
    public abstract class CoreViewModel : CoreNotifyPropertyChanged, ICoreViewModel
    {
        /// <summary>
        /// LogManager initialization.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreViewModel>.GetLogger();

        /// <summary>
        /// Defines the <see cref="_helpHtml" />.
        /// </summary>
        private string _helpHtml;

        /// <summary>
        /// Defines the <see cref="_isHelpInvoked" />.
        /// </summary>
        private bool _isHelpInvoked;

        /// <summary>
        /// Defines the <see cref="_isEditInvoked" />.
        /// </summary>
        private bool _isEditInvoked;

        /// <summary>
        /// Defines the <see cref="_isPageBusy" />.
        /// </summary>
        private bool _isPageBusy;

        /// <summary>
        /// Defines the <see cref="_showPageBusyMessage"/>.
        /// </summary>
        private bool _showPageBusyMessage;

        /// <summary>
        /// Defines the <see cref="_isPageFault" />.
        /// </summary>
        private bool _isPageFault;

        /// <summary>
        /// Defines the <see cref="_isConnected" />.
        /// </summary>
        private bool _isConnected;

        /// <summary>
        /// Defines the <see cref="_isClosed" />.
        /// </summary>
        private bool _isClosed;

        /// <summary>
        /// Defines the <see cref="_isClosing" />.
        /// </summary>
        private bool _isClosing;

        /// <summary>
        /// Defines the <see cref="_pageBusyMessage" />.
        /// </summary>
        private string _pageBusyMessage;

        /// <summary>
        /// Defines the <see cref="_pageFaultMessage" />.
        /// </summary>
        private string _pageFaultMessage;

        /// <summary>
        /// The window this view is attached to
        /// </summary>
        private Window _parentWindow;

        /// <summary>
        /// WriteData.
        /// </summary>
        /// <returns>The <see cref="bool" />.</returns>
        public abstract bool WriteData();

        /// <summary>
        /// ReadData.
        /// </summary>
        public abstract void ReadData();

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CoreViewModel" /> class.
        /// </summary>
        /// <param name="data">The <see cref="Data" />.</param>
        protected CoreViewModel(ICoreData data)
        {
            // Data is dereferenced straight away to subscribe, so a null data argument throws
            // here; the NotNull contract on Data relies on this.
            Data = data;

            Data.PropertyChanged += Data_PropertyChanged;

            // Cancel and Help are always visible and enabled; Apply shows only in edit mode
            // without a page fault and is enabled only while there are changes and no errors.
            var collectStandardActionButtons = new List<StandardActionButton>
            {
                new StandardActionButton(() => true, () => true, StandardActionId.Cancel),
                new StandardActionButton(() => IsPageFault == false && IsEditInvoked,
                    () => Data.HasChanges && Data.HasErrors == false, StandardActionId.Apply),
                new StandardActionButton(() => true, () => true, StandardActionId.Help)
            };
            StandardActionButtons = collectStandardActionButtons;

            // The edit button's action id is 10; OnCloseInvoke searches for this same literal, so
            // both places must change together.
            var intEditActionId = 10;
            // The edit button needs maintenance user level, so UserInterfaceFunctionComponent must
            // be set by OnInitialize before the first refresh evaluates this lambda.
            var collectCustomActionButtons = new List<CustomActionButton>
            {
                new CustomActionButton(() => IsPageFault == false && IsEditInvoked == false 
                && UserInterfaceFunctionComponent.GetUserInfo().Level == UserLevel.Maintenance && ((ICoreParameterData) Data)?.HasUncertains != true,
                    () => true, intEditActionId, Resources.EditButtonLabel, "")
            };
            // Both button lists are built once here and never replaced, so
            // RefreshActionButtonDisplay only re-evaluates their lambdas.
            CustomActionButtons = collectCustomActionButtons;

            _pageBusyMessage = Resources.PageBusyMessage;
            _pageFaultMessage = Resources.PageFaultMessage;

            _isClosed = false;
            // Subscribing to its own PropertyChanged keeps the fault message and Data.IsEditMode
            // in step with the page properties.
            PropertyChanged += CorePageViewModel_PropertyChanged;
        }

        /// <summary>
        /// Data_PropertyChanged.
        /// </summary>
        /// <param name="sender">The sender<see cref="object" />.</param>
        /// <param name="e">The e<see cref="System.ComponentModel.PropertyChangedEventArgs" />.</param>
        private void Data_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only error and change flags matter here; other data properties do not affect the
            // summary state or the buttons.
            if (e.PropertyName == nameof(CoreDataBase.HasErrors) ||
                e.PropertyName == nameof(CoreDataBase.HasChanges))
            {
                // While closing, no summary state or button updates are pushed to the frame.
                if (IsClosing)
                {
                    return;
                }
                // Modal pages show their own buttons in the container, so only non-modal pages
                // report to the frame.
                if (!IsModal)
                {
                    // Priority is uncertain, then invalid, then modified, then unchanged: data
                    // with both errors and changes is reported as invalid.
                    UserInterfaceFunctionComponent.Function.SetParametersSummaryState(Data.HasUncertains ? ParametersSummaryState.ContainsUncertain :
                    Data.HasErrors ? ParametersSummaryState.InvalidEnteredValues :
                    Data.HasChanges ? ParametersSummaryState.Modified : ParametersSummaryState.Unchanged);
                }

                RefreshActionButtonDisplay();
            }
        }

        /// <summary>
        /// CorePageViewModel_PropertyChanged.
        /// </summary>
        /// <param name="sender">The sender<see cref="object" />.</param>
        /// <param name="e">The e<see cref="System.ComponentModel.PropertyChangedEventArgs" />.</param>
        private void CorePageViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IsConnected):
                    // A lost connection swaps in the disconnected wording, and reconnecting
                    // restores the default fault text.
                    PageFaultMessage = IsConnected ? Resources.PageFaultMessage : Resources.PageFaultMessageIfDisconnected;
                    break;
                case nameof(IsEditInvoked):
                    // Data follows the page's edit flag, and the Apply and edit buttons swap
                    // visibility on each change.
                    Data.IsEditMode = IsEditInvoked;
                    RefreshActionButtonDisplay();
                    break;
            }

        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this page is changeable.
        /// </summary>
        public bool IsModal { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// OnInitialize.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">The userInterfaceFunctionComponent<see cref="IUserInterfaceFunctionComponent" />.</param>
        public void OnInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            UserInterfaceFunctionComponent = userInterfaceFunctionComponent;

            // Modal pages leave the frame's summary state untouched.
            if (!IsModal)
            {
                // First time for the DTM is initialized is Unchanged,
                // We need to set the correct status, because this can change
                // over time (alarm, parameters changed from onlineview etc)
                UserInterfaceFunctionComponent.Function.SetParametersSummaryState(ParametersSummaryState.Unchanged);
            }

            // Initialize runs before RefreshPage so overrides can prepare state that ReadData
            // relies on.
            Initialize();

            RefreshPage();
        }

        /// <summary>
        /// OnApplyInvoke.
        /// </summary>
        /// <returns>The <see cref="bool" />.</returns>
        public bool OnApplyInvoke()
        {
            Logger.Info("OnApplyInvoke", nameof(OnApplyInvoke));

            // Changes are accepted only after a successful write, so a failed write leaves them
            // pending.
            if (WriteData())
            {
                Data.AcceptChanges();
                return true;
            }

            return false;
        }

        /// <summary>
        /// OnCancelInvoke.
        /// </summary>
        public void OnCancelInvoke()
        {
            // The cancel runs on the calling thread and Wait blocks until CancelChanges has
            // finished.
            UserInterfaceFunctionComponent.DtmOperation.Execute(
                (context, token) =>
                {
                    Data.CancelChanges();
                },
                null,
                null,
                executionType: DtmOperationExecutionType.Default,
                threadType: DtmOperationThreadType.CallingThread,
                name: nameof(OnCancelInvoke),
                description: nameof(OnCancelInvoke)).Wait();
        }

        /// <summary>
        /// OnCloseInvoke.
        /// </summary>
        /// <param name="cancellable">The cancellable<see cref="bool" />.</param>
        /// <returns>The <see cref="bool" />.</returns>
        public bool OnCloseInvoke(bool cancellable)
        {
            try
            {
                Logger.Info($"{nameof(OnCloseInvoke)} - cancellable = {cancellable}", nameof(OnCloseInvoke));

                // Errors or uncertain values are discarded without asking, since they cannot be
                // applied.
                if (Data.HasErrors || Data.HasUncertains)
                {
                    OnCancelInvoke();
                }
                else if (Data.HasChanges)
                {
                    // A non-cancellable close offers only Yes or No, so the Cancel result can only
                    // come from a cancellable close.
                    var messageBoxResult = UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(
                        Resources.PendingChangesDialogMessage,
                        Resources.PendingChangesDialogCaption ?? "",
                        cancellable ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo,
                        MessageBoxImage.Question,
                        MessageBoxResult.Cancel);

                    // A failed write from OnApplyInvoke aborts a cancellable close and keeps the
                    // changes pending; a close that cannot be cancelled reverts them and closes.
                    switch (messageBoxResult)
                    {
                        case MessageBoxResult.Yes:
                            if (!OnApplyInvoke())
                            {
                                if (cancellable)
                                {
                                    return false;
                                }
                                OnCancelInvoke();
                            }
                            break;
                        case MessageBoxResult.No:
                            OnCancelInvoke();
                            break;
                        case MessageBoxResult.Cancel:
                            // Cancel aborts the close before OnClose runs and leaves the edit
                            // state untouched.
                            return false;
                    }
                }

                OnClose(cancellable);

                // When the page was in edit mode and has the edit button, the close only leaves
                // edit mode: it marks the page closed, clears the edit flag and returns false.
                if (IsEditInvoked && CustomActionButtons.FindIndex(b => b.ActionId == 10) != -1)
                {
                    IsClosed = true;
                    IsEditInvoked = false;
                    return false;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, nameof(OnCloseInvoke));
                IsClosed = true;
                IsEditInvoked = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// OnHelpInvoke.
        /// </summary>
        public virtual void OnHelpInvoke()
        {
        }

        /// <summary>
        /// OnCustomActionInvoke.
        /// </summary>
        /// <param name="actionId">The actionId<see cref="int" />.</param>
        public virtual void OnCustomActionInvoke(int actionId)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether IsHelpInvoked.
        /// </summary>
        public bool IsHelpInvoked
        {
            get => _isHelpInvoked;
            set => OnPropertyChanged(ref _isHelpInvoked, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsEditInvoked.
        /// </summary>
        public bool IsEditInvoked
        {
            get => _isEditInvoked;
            set => OnPropertyChanged(ref _isEditInvoked, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsPageBusy.
        /// </summary>
        public bool IsPageBusy
        {
            get => _isPageBusy;
            set => OnPropertyChanged(ref _isPageBusy, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsPageFault.
        /// </summary>
        public bool IsPageFault
        {
            get => _isPageFault;
            set
            {
                // Unlike the other flags, fault and connection states always raise
                // PropertyChanged, even when the value is unchanged.
                _isPageFault = value;
                OnPropertyChanged(nameof(IsPageFault));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsConnected.
        /// </summary>
        public bool IsConnected
        {
            get => _isConnected;
            set
            {
                _isConnected = value;
                OnPropertyChanged(nameof(IsConnected));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsClosed.
        /// </summary>
        public bool IsClosed
        {
            get => _isClosed;
            set => OnPropertyChanged(ref _isClosed, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsClosing.
        /// </summary>
        public bool IsClosing
        {
            get => _isClosing;
            set => OnPropertyChanged(ref _isClosing, value);
        }

        /// <summary>
        /// Gets or sets the PageBusyMessage.
        /// </summary>
        public string PageBusyMessage
        {
            get => _pageBusyMessage;
            set => OnPropertyChanged(ref _pageBusyMessage, value);
        }

        /// <summary>
        /// Gets or sets the PageFaultMessage.
        /// </summary>
        public string PageFaultMessage
        {
            get => _pageFaultMessage;
            set => OnPropertyChanged(ref _pageFaultMessage, value);
        }

        /// <summary>
        /// Gets or sets the HelpHtml.
        /// </summary>
        public virtual string HelpHtml
        {
            get => _helpHtml;
            set => OnPropertyChanged(ref _helpHtml, value);
        }

        /// <summary>
        /// Gets the StandardActionButtons.
        /// </summary>
        public List<StandardActionButton> StandardActionButtons { get; }

        /// <summary>
        /// Gets the CustomActionButtons.
        /// </summary>
        public List<CustomActionButton> CustomActionButtons { get; }

        /// <summary>
        /// RefreshActionButtonDisplay.
        /// </summary>
        public void RefreshActionButtonDisplay()
        {
            // After closing starts, the frame receives no more action updates.
            if (IsClosing)
            {
                return;
            }

            try
            {
                // A missing list is thrown and then caught below, so it is only logged and never
                // reaches the caller.
                if (StandardActionButtons == null)
                {
                    throw new ApplicationException("StandardActionButtons is null");
                }

                if (CustomActionButtons == null)
                {
                    throw new ApplicationException("CustomActionButtons is null");
                }

                var customStandardActions = new FdtList<StandardActionItem>();
                customStandardActions.AddRange(StandardActionButtons
                    .Where(a => a.IsVisibleFunc.Invoke())
                    .Select(b => new StandardActionItem(b.IsEnabledFunc.Invoke(), b.ActionId)));

                var customSpecificActions = new FdtList<ApplicationSpecificActionItem>();
                customSpecificActions.AddRange(CustomActionButtons
                    .Where(a => a.IsVisibleFunc.Invoke())
                    .Select(b => new ApplicationSpecificActionItem(b.IsEnabledFunc.Invoke(), b.ActionId, b.Label, b.Descriptor)));

                if (!IsModal)
                {
                    // An empty list is sent as null rather than as an empty collection.
                    UserInterfaceFunctionComponent.Function.SetStandardActions(customStandardActions.Any() ? customStandardActions : null);

                    UserInterfaceFunctionComponent.Function.SetCustomActions(customSpecificActions.Any() ? customSpecificActions : null);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, nameof(RefreshActionButtonDisplay));
            }
        }

        /// <summary>
        /// Gets the Data.
        /// </summary>
        [NotNull]
        public ICoreData Data { get; }

        /// <summary>
        /// Gets the UserInterfaceFunctionComponent.
        /// </summary>
        public IUserInterfaceFunctionComponent UserInterfaceFunctionComponent { get; private set; }
        #endregion
        #region Virtual Methods

        /// <summary>
        /// DtmSpecificEventOccured.
        /// </summary>
        /// <param name="eventMessages">The eventMessages<see cref="FdtList{DtmEventMessage}" />.</param>
        public virtual void DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
        }

        /// <summary>
        /// RefreshPage.
        /// </summary>
        public virtual void RefreshPage()
        {
            Logger.Info($"Refreshing page", nameof(RefreshPage));

            // The busy flag stays set until the read finishes; ShowPageBusyMessage is never
            // cleared here.
            IsPageBusy = true;
            ShowPageBusyMessage = true;

            UserInterfaceFunctionComponent.DtmOperation.Execute(
                    (context, token) =>
                    {
                        ReadData();
                    }
                ).ContinueWith((operation, previousOperation) =>
                {
                    // Buttons are re-evaluated after the read, since their visibility depends on
                    // data flags set by ReadData.
                    RefreshActionButtonDisplay();
                    IsPageBusy = false;
                }, DtmOperationThreadType.CallingThread);
        }

        /// <summary>
        /// Gets or sets a value indicating whether ShowPageBusyMessage.
        /// </summary>
        public bool ShowPageBusyMessage
        {
            get => _showPageBusyMessage;
            set => OnPropertyChanged(ref _showPageBusyMessage, value);
        }

        /// <summary>
        /// The window this view is attached to
        /// </summary>
        public Window ParentWindow
        {
            get => _parentWindow;
            set => OnPropertyChanged(ref _parentWindow, value);
        }
        #endregion

        #region Methods

        /// <summary>
        /// ReadActiveDeviceType.
        /// </summary>
        public void ReadActiveDeviceType()
        {
            // End blocks until the read of the device info completes.
            var deviceType = DtmOperation<FdtList<DtmResponseMessage>>.End(UserInterfaceFunctionComponent.DtmOperation.Execute(
                (context, token) =>
                {
                    // For data other than HartData the operation yields null, and nothing is
                    // written below.
                    return Data is HartData data ? data.FdtDtmChannel.GetDtmInfo(context, token).DeviceTypeIdentification : null;
                },
                null,
                null,
                executionType: DtmOperationExecutionType.Default,
                name: nameof(ReadActiveDeviceType),
                description: nameof(ReadActiveDeviceType))).Cast<CoreResponseMessage>().FirstOrDefault()?.Payload as string;
            // The first ActiveDeviceType property gets the value; First throws if none exists.
            if (deviceType != null)
            {
                (Data as ICoreParameterData).CoreDataProperties.First(p => p.Key == nameof(HartData.ActiveDeviceType)).Value.SetInternalValue(deviceType);
            }
        }

        /// <summary>
        /// Init.
        /// This function is called from OnInitialize, before RefreshPage.
        /// Device specific initialization can be overwritten.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// OnClose.
        /// This function is called from OnCloseInvoke. Device specific close can be overwritten.
        /// </summary>
        /// <param name="cancellable">The cancellable<see cref="bool" />.</param>
        public virtual void OnClose(bool cancellable)
        {
        }

        #endregion
    }
}
