namespace Telsarel.Core.Ui.ViewModels
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using DataAccess;
    using DataAccess.DataModel;
    using DataAccess.Interfaces;
    using DataAccess.Messages;
    using Shared;
    using Shared.Interfaces;

    /// <summary>
    /// A view model to be used in the platform for the default UI.
    /// </summary>
    /// <seealso cref="Telsarel.Core.Ui.ViewModels.CoreViewModel" />
    internal class DefaultPageViewModel : CoreViewModel
    {
        #region Internals

        /// <summary>
        /// The logger for this class.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<DefaultPageViewModel>.GetLogger();

        #endregion

        #region Privates

        /// <summary>
        /// The data context performing the read and write data operation
        /// </summary>
        private ICoreDataContext _dataContext;

        /// <summary>
        /// Defined data source from DataFeedFunction
        /// </summary>
        private readonly Cynorix.Dtm.Ui.DataSource _source;

        /// <summary>
        /// Data instance.
        /// </summary>
        private ICoreParameterData _data;

        /// <summary>
        /// An screen data set filter for the page
        /// </summary>
        private Filter _dataSetFilter;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultPageViewModel" /> class.
        /// </summary>
        /// <param name="source">Source <see cref="Fdt.Dtm.Ui.DataSource" />.</param>
        /// <param name="data">The data.</param>
        public DefaultPageViewModel(ICoreParameterData data, Cynorix.Dtm.Ui.DataSource source) : base(data)
        {
            _data = data;
            _source = source;

            // For DataSource.Offline, CoreDataPropertyListViewSource contains offline visible parameters
            if (_source == Cynorix.Dtm.Ui.DataSource.Offline)
            {
                // The filter set here is the offline read set. ReadData and WriteData reassign it
                // before each use.
                _dataSetFilter = Filter.DActive;

                // Enable BusyIndicator message for Offline point of view
                ShowPageBusyMessage = true;

                // Items unavailable in offline data are hidden even when they have no
                // ParameterPanelName and so never reach the view source below.
                Shared.Extensions.ForEach(data.CoreDataProperties.Values.Where(v => !v.AvailableInOfflineData), p => { p.DataItem.Visible = false; });

                // Loads items for catalogue design parameters. Filtered to only keep the items for properties that define a ParameterPanelName.
                // For items to be included in the view, they must be included in the ParameterList of at least one ParameterPanel.
                CoreDataPropertyListViewSource = new CollectionViewSource
                {
                    Source = data.CoreDataProperties.Values.Where(v => !string.IsNullOrEmpty(v.ParameterPanelName) && v.AvailableInOfflineData),

                    GroupDescriptions =
                    {
                        new PropertyGroupDescription {PropertyName = nameof(CoreDataProperty.ParameterPanelName)}
                    },

                    SortDescriptions =
                    {
                        new System.ComponentModel.SortDescription(nameof(CoreDataProperty.Order), System.ComponentModel.ListSortDirection.Ascending)
                    },
                };
            }
            else if (_source == Cynorix.Dtm.Ui.DataSource.Online)
            {
                _dataSetFilter = Filter.IActive;

                // Online pages start as connected. Connection events later change this flag.
                IsConnected = true;

                // Items unavailable in online data are hidden in the same way as for offline
                // pages.
                Shared.Extensions.ForEach(data.CoreDataProperties.Values.Where(v => !v.AvailableInOnlineData), p => { p.DataItem.Visible = false; });

                // Load items for online design parameters. Filtered to only keep the items for properties that define a ParameterPanelName.
                // For items to be included in the view, they must be included in the ParameterList of at least one ParameterPanel.
                CoreDataPropertyListViewSource = new CollectionViewSource
                {
                    Source = data.CoreDataProperties.Values.Where(v => !string.IsNullOrEmpty(v.ParameterPanelName) && v.AvailableInOnlineData),

                    GroupDescriptions =
                    {
                        new PropertyGroupDescription {PropertyName = nameof(CoreDataProperty.ParameterPanelName)}
                    },

                    SortDescriptions =
                    {
                        new System.ComponentModel.SortDescription(nameof(CoreDataProperty.Order), System.ComponentModel.ListSortDirection.Ascending)
                    },
                };
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IsEditInvoked):
                    // The refresh goes through the DtmOperation executor, the same one ReadData
                    // uses for its view refresh.
                    Shared.Extensions.Execute(UserInterfaceFunctionComponent.DtmOperation, (context, token) =>
                    {
                        // Manually/Compulsory refresh view
                        CoreDataPropertyListViewSource.View.Refresh();
                    });

                    break;
            }
        }
        #endregion

        #region Publics

        #region Properties

        /// <summary>
        /// Gets the cataloge parameter list view source.
        /// </summary>
        public CollectionViewSource CoreDataPropertyListViewSource { get; set; }

        #endregion

        #region Overrides

        /// <summary>
        /// Initializes this instance after creation and before making available for presentation in the UI
        /// when the dynamic UI type is used assuming a 1..n mapping between model and UI instances. 
        /// <para>If the UI type is not dynamic but declared in XAML the DataContext of / must be set by the UI internally (no 1..n mapping).</para>
        /// </summary>
        public override void Initialize()
        {
            // The data context needs UserInterfaceFunctionComponent, so it is built here rather
            // than in the constructor. ReadData and WriteData must not run before Initialize.
            _dataContext = new CoreDataContext(
                UserInterfaceFunctionComponent);

            // Updates the help html with using the core data model.
            // Dynamic html entries are inserted, like minimum values or default values.Those are saved at core data properties.
            HelpHtml = Shared.Utilities.XslTransform(Properties.Resources.HelpTemplate,
                Shared.Utilities.SerializeToString(_data.DataModel),
                new System.Collections.Generic.Dictionary<string, object> { { "Function", UserInterfaceFunctionComponent.Function.FunctionId } }
                );

            // Add this method to the class's PropertyChanged event
            PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);

            // Listen to data feed modeldata to update the helptext html
            ((CoreData)_data).PropertyChanged += (sender, args) =>
            {
                // For each data, we need to recalculate the help html.
                HelpHtml = Shared.Utilities.XslTransform(Properties.Resources.HelpTemplate,
                    Shared.Utilities.SerializeToString(_data.DataModel),
                    new System.Collections.Generic.Dictionary<string, object> { { "Function", UserInterfaceFunctionComponent.Function.FunctionId } }
                    );
            };

            // Runs last, after the data context and the event handlers are set up.
            ReadActiveDeviceType();
        }

        /// <summary>
        /// Writes the data.
        /// </summary>
        /// <returns>true if write succeeded, otherwise false</returns>
        public override bool WriteData()
        {
            if (_source == Cynorix.Dtm.Ui.DataSource.Online)
            {
                // An online write covers both the DActive and IActive sets, so the value in
                // _dataSetFilter after a write differs from the one ReadData or the constructor
                // sets.
                _dataSetFilter = Filter.DActive | Filter.IActive;

                // Disable potential parameter editing while writing
                IsPageBusy = true;
                ShowPageBusyMessage = true;
            }
            else
            {
                // For offline pages the write uses the DActive set that offline reads use,
                // while online pages write both sets combined.
                _dataSetFilter = Filter.DActive;
            }

            // Write data via generic data context which passes it to TM DataAccessLibrary
            var result = _dataContext.WriteData(_dataSetFilter, Data);

            // The result flags below are applied to every property, not only to those actually
            // written, so one failed write marks the whole page as uncertain.
            var data = Data as ICoreParameterData;

            // Uncertainty should represented through `IsUncertain' property by showing property icons with the related semantics
            // if failure, then mark properties as 'IsUncertain = true'
            if (!result)
            {
                // This keeps the per-property IsUncertain icons and the aggregate HasUncertains
                // flag in agreement, and the online connection handler relies on HasUncertains to
                // decide whether to refresh.
                Shared.Extensions.ForEach(data.CoreDataProperties.Values, p => { p.IsUncertain = true; });
                data.HasUncertains = true;
            }
            // if success, then mark properties as 'IsUncertain = false'
            else
            {
                Shared.Extensions.ForEach(data.CoreDataProperties.Values, p => { p.IsUncertain = false; });
                data.HasUncertains = false;
            }

            if (_source == Cynorix.Dtm.Ui.DataSource.Online)
            {
                // The busy state is cleared only for online pages, matching the only branch that
                // set it. An exception from WriteData skips this step and leaves the page busy.
                IsPageBusy = false;
                ShowPageBusyMessage = false;
            }

            return result;
        }

        /// <summary>
        /// Reads the data.
        /// </summary>
        public override void ReadData()
        {
            if (_source == Cynorix.Dtm.Ui.DataSource.Online)
            {
                _dataSetFilter = Filter.IActive;
            }
            else
            {
                _dataSetFilter = Filter.DActive;
            }
            // Read data via generic data context which passes it to TM DataAccessLibrary
            var result =
                _dataContext.ReadData(_dataSetFilter, Data) as ICoreParameterDataIdValue;

            var parameterData = Data as ICoreParameterData;

            // The updates run through the DtmOperation executor rather than directly on the
            // calling thread, because they change bound properties and refresh the collection
            // view.
            var returnValue = Shared.Extensions.Execute(UserInterfaceFunctionComponent.DtmOperation, (context, token) =>
            {
                // A null result or null ParameterDetails counts as a failed read, and every
                // property is then marked uncertain instead of keeping its old certainty.
                if (result?.ParameterDetails != null)
                {
                    foreach (var parameter in result.ParameterDetails)
                    {
                        // Every key in the read result must exist in CoreDataProperties, because
                        // First throws InvalidOperationException when no entry matches and that
                        // exception ends the whole delegate.
                        parameterData.CoreDataProperties.First(p => p.Key == parameter.Key).Value.SetInternalValue(parameter.Value);
                    }

                    // Invalidate all 'IsUncertain = false'
                    Shared.Extensions.ForEach(parameterData.CoreDataProperties.Values, p => { p.IsUncertain = false; });
                    parameterData.HasUncertains = false;

                    // Update Cached Read/Write Dataset
                    Data.AcceptChanges();
                }
                else
                {
                    // Invalidate all 'IsUncertain = true'
                    Shared.Extensions.ForEach(parameterData.CoreDataProperties.Values, p => { p.IsUncertain = true; });
                    parameterData.HasUncertains = true;
                }

                // Manually/Compulsory refresh view
                CoreDataPropertyListViewSource.View.Refresh();
            });

            // Blocks until the delegate has run, so the values, the uncertainty flags and the
            // refreshed view are all in place before ReadData returns to the caller.
            returnValue.Wait();
        }

        /// <summary>
        /// DTM type is being changed due to received event from Core
        /// </summary>
        public override void DtmSpecificEventOccured(Fdt.FdtList<Cynorix.Dtm.DtmEventMessage> eventMessages)
        {
            // The message list is cast to CoreDtmEventMessage in full, so any message of another
            // type throws InvalidCastException before it is handled.
            Logger.Info($"DtmSpecificEventOccured: {string.Join(",", eventMessages.Cast<CoreDtmEventMessage>().Select(e => e.Topic.Id))}");
            switch (_source)
            {
                // Offline pages react only to a dataset loaded from the device. Every other topic,
                // including connection changes, is ignored here.
                case Cynorix.Dtm.Ui.DataSource.Offline:
                    foreach (var eventMessage in eventMessages.Cast<CoreDtmEventMessage>())
                    {
                        if (UiTopics.DatasetLoadedFromDeviceTopic.Id == eventMessage.Topic.Id)
                        {
                            RefreshPage();
                        }
                    }
                    break;

                case Cynorix.Dtm.Ui.DataSource.Online:
                    foreach (var eventMessage in eventMessages.Cast<CoreDtmEventMessage>())
                    {
                        // For the matter of data consistency for online points of view, 
                        // connection to the device is expected to be online during the whole app session
                        if (UiTopics.ConnectionDisturbTopic.Id == eventMessage.Topic.Id)
                        {
                            // still connected
                            IsConnected = true;

                            // show data from the device as not valid with appropriate information
                            IsPageFault = true;
                        }
                        else if (UiTopics.ConnectionOnlineTopic.Id == eventMessage.Topic.Id)
                        {
                            // still connected
                            IsConnected = true;

                            // we're in online case so it's allowed to edit
                            IsPageFault = false;

                            // Core has published some uncertainties within dataset, refresh the UI online screens
                            if (_data.HasUncertains)
                            {
                                // Refreshes only when earlier reads or writes left uncertain
                                // values, so a reconnect with certain data causes no reload.
                                RefreshPage();
                            }
                        }
                        else if (UiTopics.DatasetStoredToDeviceTopic.Id == eventMessage.Topic.Id)
                        {
                            RefreshPage();
                        }
                        else if (UiTopics.ConnectionOfflineTopic.Id == eventMessage.Topic.Id)
                        {
                            // Going offline both faults the page and closes it, whereas a
                            // disturbance keeps IsConnected true and only marks the data as not
                            // valid.
                            IsConnected = false;

                            // the connection might be down
                            IsPageFault = true;

                            // Data from device might got lost! At this case we would like to close & refresh UI form...
                            // Set IsClosing true to avoid 'data synchronisation' dialog, if any modified parameter is remained
                            IsClosing = true;

                            // Close the UI when connection to the device is lost
                            UserInterfaceFunctionComponent.Function.SendCloseRequest();
                        }
                    }

                    // Only trigger refresh here if in online screen
                    RefreshActionButtonDisplay();
                    break;
            }

        }

        /// <summary>
        /// UI is being closed...
        /// </summary>
        /// <param name="cancellable"><code>True</code>, if UI could be closed cancellable</param>
        public override void OnClose(bool cancellable)
        {
            // Notice user in order to synchronise both dataset (Device & DTM) only during the closing (UI OK clicked) of UI, since UI cancel is planned
            if (cancellable == false &&
                UserInterfaceFunctionComponent.GetUserInfo().Level == Fdt.UserInfo.UserLevel.Maintenance &&
                !IsDataSynchronised())
            {
                // The dialog appears only when the close cannot be cancelled, the user level is
                // Maintenance, and the stored and device datasets differ. In this case cancellable
                // is false, so only Yes and No are offered.
                if (cancellable == false &&
                    UserInterfaceFunctionComponent.GetUserInfo().Level == Fdt.UserInfo.UserLevel.Maintenance &&
                    !IsDataSynchronised())
                {
                    switch (
                        UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(
                            _source == Cynorix.Dtm.Ui.DataSource.Online
                                ? Properties.Resources.DeviceDataSetChangedDialogMessage
                                : Properties.Resources.DtmDataSetChangedDialogMessage,
                            _source == Cynorix.Dtm.Ui.DataSource.Online
                                ? (Properties.Resources.SynchroniseDatasetDialogCaption ?? "")
                                : (Properties.Resources.SynchroniseDeviceDataDialogCaption ?? ""),
                            cancellable ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo,
                            MessageBoxImage.Question,
                            MessageBoxResult.Cancel))
                    {
                        // Only Yes triggers synchronisation. No, or closing the box, leaves both
                        // datasets as they are.
                        case MessageBoxResult.Yes:
                            SynchroniseData();
                            break;
                    }
                }
            }
        }

        #endregion

        #region Helper

        /// <summary>
        /// Is parameter data already synchronized between DTM & Device?
        /// </summary>
        /// <returns>true / false</returns>
        private bool IsDataSynchronised()
        {
            // If no response arrives or the payload is null, the data counts as synchronised and
            // OnClose shows no dialog.
            bool isSynchronised = true;

            // Result blocks the calling thread until the status reply is available.
            var coreResponseMessages = DataAccess.Extensions.SendTopics(UserInterfaceFunctionComponent.DtmUiMessaging,
                    new Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage>
                    {
                        new
                        CoreRequestMessage(Topics.ReadOfflineOnlineDataSyncStatusTopic, UserInterfaceFunctionComponent),
                    },
                    (result) =>
                    {
                        /* this should be synchronously */
                    }).Result.Cast<CoreResponseMessage>();

            CoreResponseMessage responseMsg =
                coreResponseMessages.FirstOrDefault();

            if (responseMsg?.Payload != null)
            {
                // The payload is unboxed straight to bool, so a non-null payload of another type
                // throws InvalidCastException.
                isSynchronised = (bool)responseMsg.Payload;
            }

            return isSynchronised;
        }

        /// <summary>
        /// Synchronise offline & online dataset
        /// </summary>
        private void SynchroniseData()
        {
            // The direction depends on the page: offline pages store the DTM dataset to the
            // device, and online pages load the device dataset into the DTM.
            if (_source == Cynorix.Dtm.Ui.DataSource.Offline)
            {
                DataAccess.Extensions.SendTopics(UserInterfaceFunctionComponent.DtmUiMessaging,
                        new Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage>
                        {
                        new
                        CoreRequestMessage(Topics.StoreDatasetToDeviceTopic, UserInterfaceFunctionComponent),
                        },
                        (result) =>
                        {
                            /* this should be synchronously */
                        }).Result.Cast<CoreResponseMessage>();
            }
            else
            {
                DataAccess.Extensions.SendTopics(UserInterfaceFunctionComponent.DtmUiMessaging,
                        new Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage>
                        {
                        new
                        CoreRequestMessage(Topics.LoadDatasetFromDeviceTopic, UserInterfaceFunctionComponent),
                        },
                        (result) =>
                        {
                            /* this should be synchronously */
                        }).Result.Cast<CoreResponseMessage>();
            }
        }
        #endregion

        #endregion
    }
}
