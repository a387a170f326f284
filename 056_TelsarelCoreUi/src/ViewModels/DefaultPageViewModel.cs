/*
 * Drives a parameter page that edits either the DTM's dataset or the live device dataset, chosen
 * by the DataSource passed in. _source selects the read and write filter, the connection events
 * that matter, and the transfer direction used on close. Parameters with a panel name are shown
 * grouped by that name and sorted by Order. Help HTML is rebuilt from the data model whenever the
 * core data raises a property change. ReadData and WriteData use the context created in
 * Initialize, so Initialize must run first. On close, a Write-level user whose data are not
 * synchronised is asked whether to transfer them.
 */
using Fdt;
using Cynorix.Dtm.Ui;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using static Fdt.UserInfo;
using LiveCharts;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Core.Ui.Properties;

namespace Telsarel.Core.Ui.ViewModels
{
    internal class DefaultPageViewModel : CoreViewModel
    {
        private static readonly ICoreLogger Logger = LogManager<DefaultPageViewModel>.GetLogger();

        private ICoreDataContext _dataContext;

        private readonly DataSource _source;

        private ICoreParameterData _data;

        /// <summary>
        /// The data object must actually be a CoreData, because the help refresh subscribes through
        /// that cast.
        /// </summary>
        public DefaultPageViewModel(ICoreParameterData data, DataSource source) : base(data)
        {
            _data = data;
            _source = source;

            // The DTM source shows a busy message; the device source starts out marked connected.
            if (_source == DataSource.LastParametersFromDtm)
            {
                ShowPageBusyMessage = true;
            }
            else if (_source == DataSource.LastParametersOnDevice)
            {
                IsConnected = true;
            }

            // Source is a deferred LINQ query, so parameters without a ParameterPanelName never
            // appear. Order ascending sorts the parameters within each panel group.
            CoreDataPropertyListViewSource = new CollectionViewSource
            {
                Source = data.CoreDataProperties.Values.Where(v => !string.IsNullOrEmpty(v.ParameterPanelName)),
                GroupDescriptions = { new PropertyGroupDescription() { PropertyName = "ParameterPanelName" } },
                SortDescriptions = { new SortDescription("Order", System.ComponentModel.ListSortDirection.Ascending) }
            };

            HelpHtml = Utilities.XslTransform(Resources.HelpTemplate, Utilities.SerializeToString(data.DataModel));

            // The page subscribes to its own changes so that IsEditInvoked refreshes the list. The
            // second handler rebuilds HelpHtml on any property change of the data, whatever the
            // property name.
            PropertyChanged += OnPropertyChanged;
            ((CoreData)data).PropertyChanged += (sender, args) =>
            {
                HelpHtml = Utilities.XslTransform(Resources.HelpTemplate, Utilities.SerializeToString(data.DataModel));
            };
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IsEditInvoked):
                    // The refresh is handed to the DTM operation without waiting on it.
                    UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
                    {
                        CoreDataPropertyListViewSource.View.Refresh();
                    });
                    break;
            }
        }

        public CollectionViewSource CoreDataPropertyListViewSource { get; set; }

        public override void Initialize()
        {
            _dataContext = new CoreDataContext(UserInterfaceFunctionComponent);
        }

        public override bool WriteData()
        {
            // Only device writes show the busy state, and it is cleared after WriteData returns,
            // whatever the result.
            if (_source == DataSource.LastParametersOnDevice)
            {
                IsPageBusy = true;
                ShowPageBusyMessage = true;
            }

            // The device source uses Filter.None and the DTM source uses Filter.Special; ReadData
            // picks its filter the same way.
            bool success = _dataContext.WriteData(_source == DataSource.LastParametersOnDevice ? Filter.None : Filter.Special, Data);

            if (_source == DataSource.LastParametersOnDevice)
            {
                IsPageBusy = false;
                ShowPageBusyMessage = false;
            }

            return success;
        }

        public override void ReadData()
        {
            // The result may be null or have no ParameterDetails; the else branch treats both
            // cases as a failed read.
            var dataFromContext = _dataContext.ReadData(_source == DataSource.LastParametersOnDevice ? Filter.None : Filter.Special, Data) as ICoreParameterDataIdValue;
            var parameterData = Data as ICoreParameterData;

            UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                if (dataFromContext?.ParameterDetails != null)
                {
                    foreach (var parameter in dataFromContext.ParameterDetails)
                    {
                        // First throws if a returned key is not among CoreDataProperties, so every
                        // key from the context has to match a property already on the page.
                        parameterData.CoreDataProperties.First(p => p.Key == parameter.Key).Value.SetInternalValue(parameter.Value);
                    }

                    // A successful read clears every uncertain flag. A missing result marks all
                    // parameters uncertain, which makes a later online event on the device source
                    // reload the page.
                    parameterData.CoreDataProperties.Values.ForEach(p => p.IsUncertain = false);
                    parameterData.HasUncertains = false;
                }
                else
                {
                    parameterData.CoreDataProperties.Values.ForEach(p => p.IsUncertain = true);
                    parameterData.HasUncertains = true;
                }
                // Called in both branches, after the values and flags are set and before the view
                // is refreshed.
                Data.AcceptChanges();
                CoreDataPropertyListViewSource.View.Refresh();
            }).Wait();
        }

        public override void DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            Logger.Info($"DtmSpecificEventOccured: {string.Join(",", eventMessages.Cast<CoreDtmEventMessage>().Select(e => e.Topic.Id))}", nameof(DtmSpecificEventOccured));

            // The DTM source reacts only to a dataset loaded from the device; the device source
            // tracks connection state and dataset stores.
            switch (_source)
            {
                case DataSource.LastParametersFromDtm:
                    {
                        foreach (var m in eventMessages.Cast<CoreDtmEventMessage>())
                        {
                            if (UiTopics.DatasetLoadedFromDeviceTopic.Id == m.Topic.Id)
                            {
                                RefreshPage();
                            }
                        }
                        break;
                    }

                case DataSource.LastParametersOnDevice:

                    foreach (var m in eventMessages.Cast<CoreDtmEventMessage>())
                    {
                        // A disturbance keeps IsConnected true but flags a fault. Only the offline
                        // topic sets IsConnected false, marks the page as closing and sends a
                        // close request.
                        if (UiTopics.ConnectionDisturbTopic.Id == m.Topic.Id)
                        {
                            IsConnected = true;
                            IsPageFault = true;
                        }
                        else if (UiTopics.ConnectionOnlineTopic.Id == m.Topic.Id)
                        {
                            IsConnected = true;
                            IsPageFault = false;
                            
                            // The page reloads on reconnect only when the last read failed and
                            // left the data uncertain.
                            if (_data.HasUncertains)
                            {
                                RefreshPage();
                            }
                        }
                        else if (UiTopics.DatasetStoredToDeviceTopic.Id == m.Topic.Id)
                        {
                            RefreshPage();
                        }
                        else if (UiTopics.ConnectionOfflineTopic.Id == m.Topic.Id)
                        {
                            IsConnected = false;
                            IsPageFault = true;
                            IsClosing = true;
                            UserInterfaceFunctionComponent.Function.SendCloseRequest();
                        }
                    }
                    // Button state is refreshed once, after the whole batch of events has been
                    // processed.
                    RefreshActionButtonDisplay();
                    break;
            }
        }

        public override void OnClose(bool cancellable)
        {
            // Only non-cancellable closes by Write-level users can prompt, and only when the sync
            // status reports a mismatch. Inside this branch cancellable is false, so the dialog
            // offers Yes and No.
            if (!cancellable && UserInterfaceFunctionComponent.GetUserInfo().Level == UserLevel.Write)
            {
                if (!IsDataSynchronised())
                {
                    var selectedbutton = UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(
                        _source == DataSource.LastParametersOnDevice ? Resources.DeviceDataSetChangedDialogMessage : Resources.DtmDataSetChangedDialogMessage,
                        _source == DataSource.LastParametersOnDevice ? $"{Resources.SynchroniseDatasetDialogCaption}" : $"{Resources.SynchroniseDeviceDataDialogCaption}",
                        cancellable ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo,
                        MessageBoxImage.Question,
                        MessageBoxResult.Cancel);

                    // Yes runs the transfer; any other answer does nothing here.
                    switch (selectedbutton)
                    {
                        case MessageBoxResult.Yes:
                            SynchroniseData();
                            break;

                        case MessageBoxResult.Cancel:
                            break;
                    }
                }
            }
        }

        private bool IsDataSynchronised()
        {
            bool isDataSynchronised = true;
            // Blocks on Result and takes the first CoreResponseMessage. Its payload is cast to
            // bool, and a missing response or null payload counts as synchronised, so no prompt
            // appears.
            var response = UserInterfaceFunctionComponent.DtmUiMessaging.SendTopics(
                new FdtList<DtmRequestMessage>() { new CoreRequestMessage(Topics.ReadOfflineOnlineDataSyncStatusTopic, UserInterfaceFunctionComponent) },
                (ar) =>
                {
                    // Do nothing
                }).Result.Cast<CoreResponseMessage>().FirstOrDefault();
            if (response?.Payload != null)
            {
                isDataSynchronised = (bool)response.Payload;
            }

            return isDataSynchronised;
        }

        private void SynchroniseData()
        {
            // The DTM source stores its dataset to the device, and the device source loads the
            // device dataset. Both wait for the request to finish before the close continues.
            if (_source == DataSource.LastParametersFromDtm)
            {
                UserInterfaceFunctionComponent.DtmUiMessaging.SendTopics(new FdtList<DtmRequestMessage>() { new CoreRequestMessage(Topics.StoreDatasetToDeviceTopic, UserInterfaceFunctionComponent) }, (ar) => { }).Wait();
            }
            else
            {
                UserInterfaceFunctionComponent.DtmUiMessaging.SendTopics(new FdtList<DtmRequestMessage>() { new CoreRequestMessage(Topics.LoadDatasetFromDeviceTopic, UserInterfaceFunctionComponent) }, (ar) => { }).Wait();
            }
        }
    }
}
