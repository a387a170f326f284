using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.Properties;

namespace Telsarel.Core.Ui.ViewModels
{
    /// <summary>
    /// Base class for all core view-modells. Contains the standard values and functions required by all DTM-views and -viewmodells.
    /// Inherit from this class to implement a specific DTM.
    /// </summary>
    public abstract class CoreViewModel : CoreNotifyPropertyChanged, ICoreViewModel
    {
        private string _helpHtml;
        private bool _isHelpInvoked;
        private bool _isEditInvoked;
        private bool _isPageBusy;
        private bool _showPageBusyMessage;
        private bool _isPageFault;
        private bool _isConnected;
        private bool _isClosed;
        private bool _isClosing;
        private string _pageBusyMessage;
        private string _pageFaultMessage;
        private Window _parentWindow;

        /// <summary>
        /// The logger instance for the view model.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreViewModel>.GetLogger();

        /// <summary>
        /// Function is called to save the data to the device or file when the Apply button gets invoked the Standard or Custom Action.
        /// Return true if the final plausibility checks and the save was successful, otherwise false.
        /// Called when plugin data need to be saved and send do the device or file.
        /// See description in the FDT-specifiation Part I v3.0.3, chapter 4.5.4.4 PluginInterface, Subchapter "WriteData()"  <see cref="WriteData"/> .
        /// </summary>
        public virtual bool WriteData() => true;

        /// <summary>
        /// Function is called to read the data from the device or the DTM etc.
        /// </summary>
        public abstract void ReadData();

        /// <summary>
        /// Initializes a new instance of the <see cref="CoreViewModel"/> class.
        /// </summary>
        protected CoreViewModel(ICoreData data)
        {
            // Data must not be null: the constructor dereferences it right away and casts it to
            // INotifyPropertyChanged, so an ICoreData that does not implement that interface
            // throws an InvalidCastException here.
            Data = data;

            ((INotifyPropertyChanged)Data).PropertyChanged += Data_PropertyChanged;

            // Each button pairs a visibility predicate with an enabled predicate. Both are
            // evaluated again on every RefreshActionButtonDisplay, so they must read current state
            // and not values captured at construction.
            StandardActionButtons = new List<StandardActionButton>
            {
                new StandardActionButton(() => true, () => true, StandardActionId.Cancel),
                new StandardActionButton(() => !IsPageFault && IsEditInvoked, () => Data.HasChanges && !Data.HasErrors, StandardActionId.Apply),
                new StandardActionButton(() => true, () => true, StandardActionId.Help)
            };
            // Edit is offered only to expert users, outside edit mode, without a page fault and
            // when the data reports no uncertain values. The cast throws if Data does not
            // implement ICoreParameterData, so the null-conditional only covers a null Data.
            CustomActionButtons = new List<CustomActionButton>
            {
                new CustomActionButton(() => !IsPageFault && !IsEditInvoked && UserInterfaceFunctionComponent.GetUserInfo().Level == Fdt.UserInfo.UserLevel.Expert && ((ICoreParameterData)Data)?.HasUncertains != true , () => true, Constant.CustomActionEdit, Resources.EditButtonLabel, "")
            };

            _pageBusyMessage = Resources.PageBusyMessage;
            _pageFaultMessage = Resources.PageFaultMessage;

            _isClosed = false;

            // This is subscribed last so the handler does not react to the field assignments made
            // above, which bypass the property setters.
            PropertyChanged += CorePageViewModel_PropertyChanged;
        }

        /// <summary>
        /// Occurs when a page is shown as a modal dialog and the dtm's parameters have errors or unsaved changes.
        /// Invokes the cancelation of all parameter changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Data_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "HasErrors":
                case "HasChanges":
                    // Summary and button updates are suppressed while closing so that reverting or
                    // accepting changes during close does not push state to a frame that is
                    // tearing the page down.
                    if (IsClosing)
                        return;
                    // In a modal container the frame's summary and action bar are not used; the
                    // container reads the buttons itself.
                    if (!IsModal)
                        UserInterfaceFunctionComponent.Function.SetParametersSummaryState(Data.HasUncertains ? ParametersSummaryState.Uncertains : Data.HasErrors ? ParametersSummaryState.HasErrors : Data.HasChanges ? ParametersSummaryState.HasChanges : ParametersSummaryState.Unchanged);
                    RefreshActionButtonDisplay();
                    break;
            }            
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void CorePageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsConnected":
                    // This switches the fault text so a fault shown while disconnected names the
                    // lost connection instead of the generic fault message.
                    PageFaultMessage = IsConnected ? Resources.PageFaultMessage: Resources.PageFaultMessageIfDisconnected;
                    break;

                case "IsEditInvoked":
                    // Edit mode on the data follows this flag, and the Apply visibility predicate
                    // depends on it, so the buttons are refreshed after the data is updated.
                    Data.IsEditMode = IsEditInvoked;
                    RefreshActionButtonDisplay();
                    break;                    
            }
        }
        
        /// <summary>
        /// Determines whenether a viewmodel instance is used in a modal context or not.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is modal; otherwise, <c>false</c>.
        /// </value>
        public bool IsModal { get; set; }

        /// <summary>
        /// Called from the FDT framework, as soon as the DTM-plugin UI is initialized. This function takes the passed parameters and keeps them.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent"> Required interfaces to handle the user interface. </param>
        public void OnInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            // The component must be set before anything else, because Initialize, RefreshPage and
            // every action handler dereference it.
            UserInterfaceFunctionComponent = userInterfaceFunctionComponent;
            if (!IsModal)
                UserInterfaceFunctionComponent.Function.SetParametersSummaryState(ParametersSummaryState.Unchanged);
            // Initialize runs before the first read, so subclasses can prepare state that ReadData
            // relies on.
            Initialize();
            RefreshPage();
        }

        /// <summary>
        /// This function will be called when the Apply Action or a corresponding ApplicationSpecificAction was invoked.
        /// </summary>
        public bool OnApplyInvoke()
        {
            Logger.Info("OnApplyInvoke", "OnApplyInvoke");
            // Changes are accepted only after a successful write. On failure HasChanges stays true
            // and Apply remains enabled.
            if (!WriteData()) return false;
            Data.AcceptChanges();
            return true;
        }

        /// <summary>
        /// This function will be called when the Cancel Action was invoked. This allows the DTM to cancel its activities if possible.
        /// </summary>
        public void OnCancelInvoke()
        {
            // This blocks until the revert has finished on the dispatcher, so callers such as
            // OnCloseInvoke see reverted data on return.
            UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) => Data.CancelChanges(), null, null, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Dispatcher, "OnCancelInvoke").Wait();
        }

        /// <summary>
        /// This function will be called when a close or cancel event occurred.
        /// </summary>
        public bool OnCloseInvoke(bool cancellable)
        {
            try
            {
                Logger.Info($"OnCloseInvoke - cancellable = {cancellable}", "OnCloseInvoke");
                // Invalid data is always discarded without asking, because it cannot be applied.
                if (Data.HasErrors)
                {
                    // cancel all changes to revert to the last valid parameter set
                    OnCancelInvoke();
                }
                else if (Data.HasChanges)
                {
                    switch (UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(Resources.PendingChangesDialogMessage,
                        $"{Resources.PendingChangesDialogCaption}",
                        cancellable ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo,
                        MessageBoxImage.Question,
                        MessageBoxResult.Cancel))
                    {
                        case MessageBoxResult.Yes:
                            // A failed write keeps the page open when the close can be cancelled;
                            // otherwise the pending changes are reverted before closing.
                            if (!OnApplyInvoke())
                            {
                                if (cancellable)
                                    return false;
                                OnCancelInvoke();
                            }
                            break;
                        case MessageBoxResult.No:
                            OnCancelInvoke();
                            break;
                        case MessageBoxResult.Cancel:
                            // Returning false without setting IsClosed keeps the page open.
                            return false;
                    }
                }

                OnClose(cancellable);

                // On Close can change the IsEditInvoked State (e.g. via apply or Close Button of the Hardware File View)-> Therefore execute this check after OnClose
                if (!IsEditInvoked)
                    return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, "OnCloseInvoke");
            }
            // Edit mode is cleared after IsClosed is set, so its change handler pushes
            // IsEditMode=false to the data.
            IsClosed = true;
            IsEditInvoked = false;
            return false;
        }

        /// <summary>
        /// This function will be called when the Help Action was invoked.
        /// </summary>
        public virtual void OnHelpInvoke()
        {
        }

        /// <summary>
        /// This function will be called when a ApplicationSpecificAction was invoked.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        public virtual void OnCustomActionInvoke(int actionId)
        {
        }
        #region Properties

        /// <summary>
        /// Gets or sets whether a help page at the moment is invoked.
        /// </summary>
        /// <value>
        /// <c>true</c> if [help invoked]; otherwise, <c>false</c>.
        /// </value>
        public bool IsHelpInvoked
        {
            get { return _isHelpInvoked; }
            set { OnPropertyChanged(ref _isHelpInvoked, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is edit invoked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is edit invoked; otherwise, <c>false</c>.
        /// </value>
        public bool IsEditInvoked
        {
            get { return _isEditInvoked; }
            set { OnPropertyChanged(ref _isEditInvoked, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is page busy.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is page busy; otherwise, <c>false</c>.
        /// </value>
        public bool IsPageBusy
        {
            get { return _isPageBusy; }
            set { OnPropertyChanged(ref _isPageBusy, value); }
        }
       
        /// <summary>
        /// Gets or sets a value indicating whether this instance is page fault.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is page fault; otherwise, <c>false</c>.
        /// </value>
        public bool IsPageFault
        {
            get { return _isPageFault; }
            // Unlike the other setters, this raises PropertyChanged even when the value is
            // unchanged.
            set { _isPageFault = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is connected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        public bool IsConnected
        {
            get { return _isConnected; }
            // This always raises, so assigning the same value still refreshes PageFaultMessage.
            set { _isConnected = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is closed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is closed; otherwise, <c>false</c>.
        /// </value>
        public bool IsClosed
        {
            get { return _isClosed; }
            set { OnPropertyChanged(ref _isClosed, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is closing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is closing; otherwise, <c>false</c>.
        /// </value>
        public bool IsClosing
        {
            get { return _isClosing; }
            set { OnPropertyChanged(ref _isClosing, value); }
        }

        /// <summary>
        /// Gets or sets the page busy message.
        /// </summary>
        /// <value>
        /// The page busy message.
        /// </value>
        public string PageBusyMessage
        {
            get { return _pageBusyMessage; }
            set { OnPropertyChanged(ref _pageBusyMessage, value); }
        }

        /// <summary>
        /// Gets or sets the page fault message.
        /// </summary>
        /// <value>
        /// The page fault message.
        /// </value>
        public string PageFaultMessage
        {
            get { return _pageFaultMessage; }
            set { OnPropertyChanged(ref _pageFaultMessage, value); }
        }

        /// <summary>
        /// Gets or sets the help HTML.
        /// </summary>
        /// <value>
        /// The help HTML.
        /// </value>
        public virtual string HelpHtml
        {
            get { return _helpHtml; }
            set { OnPropertyChanged(ref _helpHtml, value); }
        }

        /// <summary>
        /// Gets the list of standard action buttons.
        /// </summary>
        /// <value>
        /// The list of standard action buttons.
        /// </value>
        public List<StandardActionButton> StandardActionButtons { get; }

        /// <summary>
        /// Gets the list of custom action buttons.
        /// </summary>
        /// <value>
        /// The list of custom action buttons.
        /// </value>
        public List<CustomActionButton> CustomActionButtons { get; }

        /// <summary>
        /// Refreshes the display of all action buttons.
        /// </summary>
        public void RefreshActionButtonDisplay()
        {
            // The Apply predicate reads Data, which may be reverting during close, so the refresh
            // is skipped while IsClosing is set.
            if (IsClosing) return;
            try
            {
                if (StandardActionButtons == null)
                    throw new ApplicationException("StandardActionButtons is null");
                if (CustomActionButtons == null)
                    throw new ApplicationException("CustomActionButtons is null");

                var dtmStandardActions = new FdtList<StandardActionItem>();
                // Hidden buttons are left out entirely. Visible ones carry their enabled state at
                // this moment.
                dtmStandardActions.AddRange(StandardActionButtons.Where(a => a.IsVisibleFunc()).Select(b => new StandardActionItem(b.IsEnabledFunc(), b.ActionId)));

                var dtmCustomActions = new FdtList<ApplicationSpecificActionItem>();
                dtmCustomActions.AddRange(CustomActionButtons.Where(a => a.IsVisibleFunc()).Select(b => new ApplicationSpecificActionItem(b.IsEnabledFunc(), b.ActionId, b.Label, b.Descriptor)));

                if (!IsModal)
                {
                    // An empty list is sent as null rather than as an empty FdtList.
                    UserInterfaceFunctionComponent.Function.SetStandardActions(dtmStandardActions.Any() ? dtmStandardActions : null);
                    UserInterfaceFunctionComponent.Function.SetCustomActions(dtmCustomActions.Any() ? dtmCustomActions : null);
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so a failing predicate never breaks the
                // caller's notification chain.
                Logger.Error(e, "RefreshActionButtonDisplay");
            }
        }


        #endregion


        #region CoreDtmUiCommonComponent

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public ICoreData Data { get; }

        /// <summary>
        /// Gets the user interface function component.
        /// </summary>
        /// <value>
        /// The user interface function component.
        /// </value>
        public IUserInterfaceFunctionComponent UserInterfaceFunctionComponent { get; private set; }

        /// <summary>
        /// Is called when an event from the current frame's DTM occured.
        /// See description in the FDT-specifiation Part I v3.0.3, chapter 4.5.4.4 PluginInterface, Subchapter "DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)" <see cref="DtmSpecificEventOccured(FdtList{DtmEventMessage})"/>.
        /// </summary>
        public virtual void DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        { }
        
        /// <summary>
        /// Asks the DTM for the active device type (ReadActiveDeviceTypeTopic) and takes it into the
        /// page's data; nothing changes when the DTM gives none.
        /// </summary>
        public void ReadActiveDeviceType()
        {
            var deviceType = DataAccess.Extensions.SendTopics(UserInterfaceFunctionComponent.DtmUiMessaging,
                    new FdtList<DtmRequestMessage> { new DataAccess.Messages.CoreRequestMessage(Topics.ReadActiveDeviceTypeTopic, UserInterfaceFunctionComponent) })
                .Result.OfType<DataAccess.Messages.CoreResponseMessage>().FirstOrDefault()?.Payload as string;
            if (deviceType != null && Data is ICoreParameterData parameterData)
                parameterData.CoreDataProperties[nameof(parameterData.ActiveDeviceType)].SetInternalValue(deviceType);
        }

        /// <summary>
        /// Refreshes the page by reading and updating the UI with the latest and greatest data.
        /// </summary>
        public virtual void RefreshPage()
        {
            Logger.Info("Refreshing page", "RefreshPage");

            // The busy flag is set before the asynchronous read starts, so the page shows busy
            // state from the first frame.
            IsPageBusy = true;
            ShowPageBusyMessage = true;

            
            // ReadData runs asynchronously on the UI thread type. The continuation runs on the
            // dispatcher, and it runs after ReadData whether or not that call succeeded.
            UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) => ReadData(), null, null, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.UiThread, "RefreshPage")
                .ContinueWith((operation, previousOperation) =>
                {
                    // Buttons are refreshed before busy is cleared, because the modal container
                    // refreshes its own views on the busy-to-false transition.
                    RefreshActionButtonDisplay();
                    // ShowPageBusyMessage is not reset here and stays true after the first
                    // refresh.
                    IsPageBusy = false;
                }, DtmOperationThreadType.Dispatcher);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show page busy message].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show page busy message]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowPageBusyMessage
        {
            get { return _showPageBusyMessage; }
            set { OnPropertyChanged(ref _showPageBusyMessage, value); }
        }

        /// <summary>
        /// Gets the parent window.
        /// </summary>
        /// <value>
        /// The parent window.
        /// </value>
        public Window ParentWindow
        {
            get { return _parentWindow; }
            set { OnPropertyChanged(ref _parentWindow, value); }
        }

        #endregion



        /// <summary>
        /// Called during OnInitialize. An exception occuring while executing this function is regarded as not recoverable, so a page fault message will be shown to the user.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// This function will be called when the Close Action was invoked.
        /// </summary>
        public virtual void OnClose(bool cancellable)
        {
        }
    }
}
