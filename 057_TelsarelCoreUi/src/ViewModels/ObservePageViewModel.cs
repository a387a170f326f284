/*
 * Polls a device's parameter values on a timer, shows each visible process value in its own
 * control view model, and can export settings and recorded trends to CSV. Initialize reads once
 * with the Device filter, builds the controls and then starts a timer whose ticks call
 * RefreshPage. RefreshPage picks the Device or Online filter, runs ReadData and then pushes the
 * values to the controls. Device events set _resetTrend, which forces the next refresh to read
 * from the device and is cleared once that read has been shown. Connection events set the
 * connected and fault flags, and going offline asks the frame to close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Telsarel.Core.Shared;

namespace Telsarel.Core.Ui.ViewModels
{
    /// <summary>
    /// IDisposable is implemented so the polling timer can be released. The finalizer path disposes
    /// nothing because Dispose(false) returns at once.
    /// </summary>
    public class ObservePageViewModel : CoreViewModel, IDisposable
    {
        static readonly Shared.Interfaces.ICoreLogger Logger = Shared.LogManager<ObservePageViewModel>.GetLogger();
        #region Constructor
        /// <summary>
        /// Expects the base class to have added a LiveData standard button, because First throws if
        /// none matches.
        /// </summary>
        public ObservePageViewModel(DataAccess.Interfaces.ICoreParameterData data) : base(data)
        {
            ProcessDataControlViewModels = new ObservableCollection<Ui.Interfaces.IProcessDataUiControlViewModel>();
            CustomActionButtons.Clear();
            // This export button is the only custom action, and OnCustomActionInvoke ignores the
            // action id, so invoking it always starts the CSV export.
            CustomActionButtons.Add(new CustomActionButton(() => true, () => true, 13, Properties.Resources.ObserveUiExport, ""));
            StandardActionButtons.Remove(StandardActionButtons.First(b => b.ActionId == Cynorix.Dtm.Functions.StandardActionId.LiveData));
        }
        #endregion Constructor

        #region ProcessDataControlViewModels
        /// <summary>
        /// Filled once in Initialize. Its order sets the CSV column order, and element 0 supplies
        /// the date and time columns of each exported row.
        /// </summary>
        public ObservableCollection<Ui.Interfaces.IProcessDataUiControlViewModel> ProcessDataControlViewModels { get; }
        #endregion ProcessDataControlViewModels

        #region Initialize
        public override void Initialize()
        {
            ShowPageBusyMessage = true;
            IsPageBusy = true;
            // The data context is created before ReadData runs, because ReadData reads through it.
            _dataContext = new DataAccess.CoreDataContext(UserInterfaceFunctionComponent);
            // The first read uses the Device filter.
            _dataSetFilter = Shared.Filter.Device;

            ReadActiveDeviceType();
            ReadData();

            // System.Timers.Timer takes this value as its interval in milliseconds.
            var observeDelay = Data.DataModel.ObserveDelay;
            Data.CoreDataProperties.ForEach(p =>
            {
                // Only properties that are both Visible and ProcessValue get a control. The
                // property key becomes the control's Name, and later code uses it to look up
                // CoreDataProperties[vm.Name].
                if (p.Value.DataItem.Visible && p.Value.DataItem.ProcessValue)
                {
                    ProcessDataControlViewModels.Add(new ProcessValueDataUiControlViewModel
                    {
                        Name = p.Key,
                        Title = p.Value.DataItem.Label
                    });
                }
            });
            UpdateProcessDataControlViewModels();
            IsPageBusy = false;
            ShowPageBusyMessage = false;
            // The timer starts only after the first read and the control list are complete.
            _timer = new Timer(observeDelay);
            _timer.Elapsed += TimerOnElapsed;
            _timer.Start();
        }
        #endregion Initialize

        #region RefreshPage
        public override void RefreshPage()
        {
            Logger.Info("Refreshing page");
            // The operation is queued under the "Observe" category, which is the category OnClose
            // cancels.
            UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                // A pending trend reset, or any uncertain property left by a failed read, selects
                // a full Device read. Example: if a read returns no dataset, every property
                // becomes uncertain, so the next tick reads with Device rather than Online.
                if (_resetTrend || (Data as DataAccess.Interfaces.ICoreParameterData).CoreDataProperties.Values.Any(p => p.IsUncertain))
                {
                    _dataSetFilter = Shared.Filter.Device;
                }
                else
                {
                    _dataSetFilter = Shared.Filter.Online;
                }
                ReadData();
            }, null, null, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.Main, "Observe", "RefreshPage").ContinueWith((operation, previousOperation) =>
            {
                // The controls are not updated once the page has started closing.
                if (!IsClosing)
                {
                    UpdateProcessDataControlViewModels();
                    RefreshActionButtonDisplay();
                }
            }, DtmOperationThreadType.Current);
        }
        #endregion RefreshPage

        #region TimerOnElapsed
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Elapsed is raised on a thread-pool thread. A tick arriving while the page is closing
            // or closed does nothing.
            if (!(IsClosing || IsClosed))
            {
                // The timer is stopped around RefreshPage, so the next interval is counted from
                // the moment the call returns.
                _timer.Stop();
                RefreshPage();
                _timer.Start();
            }
        }
        #endregion TimerOnElapsed 

        #region ReadData
        public override void ReadData()
        {
            // The `as` cast yields null if the result is not an ICoreParameterDataIdValue, and the
            // branch below treats that the same as a failed read.
            var dataSet = _dataContext.ReadData(_dataSetFilter, Data) as DataAccess.Interfaces.ICoreParameterDataIdValue;
            var data = Data as DataAccess.Interfaces.ICoreParameterData;
            // The operation runs synchronously and Wait blocks, so the values are stored before
            // ReadData returns to RefreshPage.
            UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                if (dataSet?.ParameterDetails != null)
                {
                    foreach (var parameter in dataSet.ParameterDetails)
                    {
                        // Every key in the dataset must exist in CoreDataProperties, because First
                        // throws on a key it cannot find.
                        data.CoreDataProperties.First(p => p.Key == parameter.Key).Value.SetInternalValue(parameter.Value);
                    }
                    // After a successful read, every property is marked certain, including
                    // properties the dataset did not contain.
                    data.CoreDataProperties.Values.ForEach(p =>
                    {
                        p.IsUncertain = false;
                    });
                }
                else
                {
                    // A missing dataset or missing details marks every property uncertain. That
                    // flag drives the fault display and the Device filter choice in RefreshPage.
                    data.CoreDataProperties.Values.ForEach(p =>
                    {
                        p.IsUncertain = true;
                    });
                }

                Data.AcceptChanges();
            }, null, null, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Current, "Observe", "ReadData").Wait();
        }
        #endregion ReadData

        #region UpdateProcessDataControlViewModels
        private void UpdateProcessDataControlViewModels()
        {
            // One timestamp is taken for the whole pass, so every control records this sample at
            // the same time.
            var dateTime = DateTime.Now;
            ProcessDataControlViewModels.ForEach(vm =>
            {
                var respectiveParameter = (Data as DataAccess.Interfaces.ICoreParameterData).CoreDataProperties[vm.Name];
                // The control is drawn as faulted if the page is faulted or this parameter has an
                // error or an uncertain value.
                vm.Update(respectiveParameter, dateTime, _resetTrend, IsPageFault || respectiveParameter.HasError || respectiveParameter.IsUncertain);
            });

            // The reset request is kept through Online refreshes and cleared only after a Device
            // read has been shown. Example: ModifiedInDeviceTopic sets it to true, the next
            // RefreshPage chooses Device, each control receives true, and then it becomes false.
            if (_dataSetFilter == Shared.Filter.Device)
            {
                _resetTrend = false;
            }
        }
        #endregion UpdateProcessDataControlViewModels
            
        #region DtmSpecificEventOccured
        public override void DtmSpecificEventOccured(Fdt.FdtList<Cynorix.Dtm.DtmEventMessage> eventMessages)
        {
            // Cast throws if any message is not a CoreDtmEventMessage.
            Logger.Info("DtmSpecificEventOccured: " + String.Join(",", eventMessages.Cast<DataAccess.Messages.CoreDtmEventMessage>().Select(e => e.Topic.Id)));
            foreach (var eventMessage in eventMessages.Cast<DataAccess.Messages.CoreDtmEventMessage>())
            {
                if (Shared.UiTopics.ConnectionDisturbTopic.Id == eventMessage.Topic.Id)
                {
                    // A disturbed connection counts as connected but faulted.
                    IsConnected = true;
                    IsPageFault = true;
                }
                else if (Shared.UiTopics.ConnectionOnlineTopic.Id == eventMessage.Topic.Id)
                {
                    IsConnected = true;
                    IsPageFault = false;
                }
                else if (Shared.UiTopics.ConnectionOfflineTopic.Id == eventMessage.Topic.Id)
                {
                    IsConnected = false;
                    IsPageFault = true;
                    // Going offline marks the page as faulted and asks the frame to close it.
                    UserInterfaceFunctionComponent.Function.SendCloseRequest();
                }
                else if (Shared.UiTopics.ModifiedInDeviceTopic.Id == eventMessage.Topic.Id || Shared.UiTopics.DatasetStoredToDeviceTopic.Id == eventMessage.Topic.Id)
                {
                    // A change made in the device, or a dataset stored to it, requests a trend
                    // reset for the next refresh.
                    _resetTrend = true;
                }
            }
        }
        #endregion DtmSpecificEventOccured

        #region OnClose
        public override void OnClose(bool cancellable)
        {
            // The timer is stopped first so no new refresh is queued while pending "Observe"
            // operations are cancelled.
            _timer?.Stop();
            UserInterfaceFunctionComponent.DtmOperation.CancelAll("Observe");
        }
        #endregion OnClose

        #region OnCustomActionInvoke
        public override void OnCustomActionInvoke(int actionId)
        {
            // Captured by both lambdas. It stays empty when the dialog is cancelled, and the
            // continuation then exits.
            var saveFileName = String.Empty;

            UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                var dialog = new System.Windows.Forms.SaveFileDialog();
                var commonDocumentPath = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments));
                // The default folder is Telsarel\<product>\Logs under the parent of the common
                // documents folder, created if it is missing. If that parent is null, the dialog's
                // default folder is left unchanged.
                if (commonDocumentPath.Parent != null)
                {
                    var initialDirectory = $@"{commonDocumentPath.Parent.FullName}\Telsarel\{UserInterfaceFunctionComponent.GetDtmTypeInfo().ProductName}\Logs";
                    if (!Directory.Exists(initialDirectory))
                    {
                        Directory.CreateDirectory(initialDirectory);
                    }
                    dialog.InitialDirectory = initialDirectory;
                }
                dialog.Filter = "CSV Files|*.csv";
                var result = dialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                saveFileName = dialog.FileName;
            }, null, null, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Current, "OnCustomActionInvoke", "OnCustomActionInvoke").ContinueWith((operation, previousOperation) =>
            { 
                if (saveFileName.Length == 0)
                {
                    return;
                }
                try
                {
                    using (Shared.CsvFileWriter csvFileWriter = new Shared.CsvFileWriter(saveFileName, ","))
                    {
                        csvFileWriter.WriteRow(new List<string> { Properties.Resources.ObserveUiConfiguration });
                        // The settings section lists properties that have a panel name, are
                        // available offline and are not named with the "special:" prefix. GroupBy
                        // keeps the order of first appearance, so panels follow their lowest Order
                        // and rows inside a panel stay sorted by Order.
                        foreach (var propertyGroup in Data.CoreDataProperties.Values
                            .Where(v => !String.IsNullOrEmpty(v.ParameterPanelName) && v.AvailableInOfflineData && !v.DataItem.Name.StartsWith("special:"))
                            .OrderBy(v => v.Order)
                            .GroupBy(v => v.ParameterPanelName, g => g))
                        {
                            csvFileWriter.WriteRow(new List<string> { propertyGroup.Key });
                            foreach (var property in propertyGroup)
                            {
                                csvFileWriter.WriteRow(new List<string> { property.DataItem.Label, property.DefaultValueDisplay, property.DataItem.Unit });
                            }
                        }
                        // Two line breaks separate the settings section from the process data
                        // section.
                        csvFileWriter.WriteText("\n");
                        csvFileWriter.WriteText("\n");
                        csvFileWriter.WriteRow(new List<string> { Properties.Resources.ObserveUiProcessData });
                        // The header has Date, Time, then one "Label [Unit]" column per control in
                        // collection order.
                        var headerList = new List<string>
                        {
                            Properties.Resources.ObserveUiDate,
                            Properties.Resources.ObserveUiTime,
                        };
                        ProcessDataControlViewModels.ForEach(vm =>
                        {
                            var respectiveParameter = (Data as DataAccess.Interfaces.ICoreParameterData).CoreDataProperties[vm.Name];
                            headerList.Add($"{respectiveParameter.DataItem.Label} [{respectiveParameter.DataItem.Unit}]");
                        });
                        csvFileWriter.WriteRow(headerList);
                        var dataList = new List<string>();
                        var countProcessData = new List<int>();
                        ProcessDataControlViewModels.ForEach(vm =>
                        {
                            countProcessData.Add(vm.TrendChartViewModel.ProcessDataCollection.Count);
                        });
                        // Only as many rows are written as the shortest trend holds. With no
                        // process controls, Min throws on the empty list and the catch below
                        // reports the export as failed.
                        var minimumRowProcessData = countProcessData.Min();
                        for (var i = 0; i < minimumRowProcessData; i++)
                        {
                            dataList.Clear();
                            // The row time comes from the first control, which assumes index i is
                            // the same sample in every trend collection.
                            dataList.Add(ProcessDataControlViewModels[0].TrendChartViewModel.ProcessDataCollection[i].DateTime.ToString("dd-MM-yyyy", System.Globalization.CultureInfo.CurrentUICulture));
                            dataList.Add(ProcessDataControlViewModels[0].TrendChartViewModel.ProcessDataCollection[i].DateTime.ToString("HH:mm:ss", System.Globalization.CultureInfo.CurrentUICulture));
                            var index = i; // Do not use "i incremented end of for loop" for calculation in lambda
                            ProcessDataControlViewModels.ForEach(vm =>
                            {
                                var respectiveParameter = (Data as DataAccess.Interfaces.ICoreParameterData).CoreDataProperties[vm.Name];
                                // A missing sample is written as an empty cell. Other samples are
                                // formatted with the parameter's display format.
                                if (vm.TrendChartViewModel.ProcessDataCollection[index].Value != null)
                                    dataList.Add(((double)vm.TrendChartViewModel.ProcessDataCollection[index].Value).CultureFormat(respectiveParameter.DataItem.DisplayFormat));
                                else
                                    dataList.Add(String.Empty);
                            });
                            csvFileWriter.WriteRow(dataList);
                        }
                    }
                    UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(Properties.Resources.SaveToFileSuccessful, Properties.Resources.ExportToFile, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                catch (Exception ex)
                {
                    // Any failure while writing is shown to the user and logged. The file may then
                    // be left partly written.
                    UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(Properties.Resources.SaveToFileFailed + "\n" +ex.Message, Properties.Resources.ExportToFile, MessageBoxButton.OK, MessageBoxImage.Error);
                    Logger.Error(ex);
                }
            }, Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperationThreadType.Main);
        }
        #endregion OnCustomActionInvoke

        #region IDispose

        #region Initializtion
        ~ObservePageViewModel()
        {
            Dispose(false);
        }
        #endregion Initializtion

        #region Public Methods

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private/Protected Methods

        /// <summary>
        /// Only the timer is released, and only on an explicit Dispose call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;
            _timer?.Close();
            _timer?.Dispose();
        }

        #endregion
        #endregion IDispose

        #region Private Attributes
        private DataAccess.Interfaces.ICoreDataContext _dataContext;
        private Timer _timer;
        /// <summary>
        /// Device or Online. RefreshPage rewrites it before each read, and
        /// UpdateProcessDataControlViewModels checks it to decide whether to clear _resetTrend.
        /// </summary>
        private Shared.Filter _dataSetFilter;
        /// <summary>
        /// Set by device events and cleared after a Device-filtered update has reached the
        /// controls.
        /// </summary>
        private bool _resetTrend;
        #endregion Private Attributes
    }
}
