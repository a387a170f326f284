/*
 * Shows one device process value, the "InputValue" property, as text, a percentage, a gauge and a
 * trend chart, and exports the configuration and the trend history to a CSV file. Initialize
 * creates the data context, then reads and updates once while the page shows busy, and then starts
 * a repeating timer. Each timer tick queues a background re-read followed by a button refresh, and
 * queues a fresh display update. The display update and the CSV export both run under the same
 * lock. Connection events set IsConnected and IsPageFault, which control whether export is enabled
 * and the chart's fault flag. OnClose stops the timer and cancels operations, and Dispose releases
 * the timer.
 */
namespace Telsarel.TemperatureMonitor.Dtm.Gui.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Timers;
    using System.Windows;

    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

    using Telsarel.Core.DataAccess;
    using Telsarel.Core.DataAccess.Interfaces;
    using Telsarel.Core.DataAccess.Messages;
    using Telsarel.Core.Shared;
    using Telsarel.Core.Shared.Interfaces;
    using Telsarel.Core.Ui;
    using Telsarel.Core.Ui.Properties;
    using Telsarel.Core.Ui.ViewModels;

    using ICoreParameterData = Telsarel.Core.DataAccess.Interfaces.ICoreParameterData;

    /// <summary>
    ///     The observe page of the device under test.
    /// </summary>
    public class TemperatureMonitorObservePageViewModel : CoreViewModel, IDisposable
    {
        #region Fields

        /// <summary>
        /// Static logger shared by all instances, obtained with the ObservePageViewModel type
        /// argument.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<ObservePageViewModel>.GetLogger();

        private ValueGaugeViewModel _pdInputGaugeVm = new ValueGaugeViewModel();

        private TrendChartViewModel _pdInputTrendChartViewMdoel = new TrendChartViewModel();

        private ICoreDataContext _dataContext;

        /// <summary>
        /// Held by the display update and by the CSV export, so the export reads the trend
        /// collection while no update is running inside the lock.
        /// </summary>
        private Object _lock = new Object();

        private string _pdInputDetailValue;

        private string _pdInputMainValue;

        /// <summary>
        /// Null until Initialize runs, which is why OnClose and Dispose use null-conditional calls;
        /// System.Timers.Timer raises Elapsed on thread-pool threads.
        /// </summary>
        private Timer _timer;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TemperatureMonitorObservePageViewModel" /> class.
        /// </summary>
        /// <param name="data">The DTM data.</param>
        public TemperatureMonitorObservePageViewModel(ICoreParameterData data)
            : base(data)
        {
            // Removes any inherited custom buttons, so the export button added below is the only
            // one.
            CustomActionButtons.Clear();

            // The first predicate always returns true, IsExportEnabled decides whether the button
            // is enabled, and the action id reaches OnCustomActionInvoke when the button is
            // pressed.
            CustomActionButtons.Add(
                new CustomActionButton(
                    () => true,
                    IsExportEnabled,
                    Constant.CustomActionLogTrendData,
                    Resources.ObserveUiExport,
                    ""));

            // First throws InvalidOperationException if no standard button has an ActionId that
            // converts to 2, so the base class must supply one.
            StandardActionButtons.Remove(StandardActionButtons.First(b => Convert.ToInt32(b.ActionId).Equals(2)));
        }

        #endregion Constructors

        /// <summary>
        ///     The DTM data this page was made for, with its data model and data properties.
        /// </summary>
        public new ICoreParameterData Data => (ICoreParameterData)base.Data;

        #region

        /// <summary>
        ///     Gets the pd input.
        /// </summary>
        public string PdInputMainValue
        {
            get
            {
                return _pdInputMainValue;
            }

            set
            {
                OnPropertyChanged(ref _pdInputMainValue, value);
            }
        }

        /// <summary>
        /// Text built in UpdateInputProcessData from the percentage label and either a rounded
        /// number or an out-of-range marker.
        /// </summary>
        public string PdInputDetailValue
        {
            get
            {
                return _pdInputDetailValue;
            }

            set
            {
                OnPropertyChanged(ref _pdInputDetailValue, value);
            }
        }

        public ValueGaugeViewModel PdInputGaugeVm
        {
            get
            {
                return _pdInputGaugeVm;
            }

            set
            {
                OnPropertyChanged(ref _pdInputGaugeVm, value);
            }
        }

        public TrendChartViewModel PdInputTrendChartViewModel
        {
            get
            {
                return _pdInputTrendChartViewMdoel;
            }

            set
            {
                OnPropertyChanged(ref _pdInputTrendChartViewMdoel, value);
            }
        }

        #endregion

        #region

        /// <summary>
        ///     Initializes the responsible object.
        /// </summary>
        public override void Initialize()
        {
            // While both flags are true, IsExportEnabled returns false, so export stays disabled
            // during the first load.
            ShowPageBusyMessage = true;
            IsPageBusy = true;

            // Must exist before ReadData runs; calling ReadData or RefreshPage before Initialize
            // would dereference a null context.
            _dataContext = new CoreDataContext(UserInterfaceFunctionComponent);

            // Used below as the timer interval, which System.Timers.Timer reads as milliseconds.
            uint dtmRefreshRate = Data.DataModel.ObserveDelay;

            ReadData();

            // Waits on the returned operation so the text, gauge and chart are filled before the
            // busy flags clear.
            UpdateInputProcessData().Wait();

            IsPageBusy = false;
            ShowPageBusyMessage = false;

            // Starts only after the first update; with AutoReset true it keeps firing every
            // interval, and ticks may overlap if one runs longer than the interval.
            _timer = new Timer(dtmRefreshRate);
            _timer.Elapsed += TimerOnElapsed;
            _timer.AutoReset = true;
            _timer.Start();
        }

        #endregion

        #region

        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Neither returned operation is waited on here; both are only queued.
            RefreshPage();
            UpdateInputProcessData();
        }

        private DtmOperation UpdateInputProcessData()
        {
            return UserInterfaceFunctionComponent.DtmOperation.Execute(
            (context, token) =>
            {
                try
                {
                    lock(_lock)
                    {
                        // The current value is parsed with the UI culture, while Max and Min below
                        // go through Convert.ToSingle without a provider and so use the thread's
                        // current culture.
                        float currentValue = Convert.ToSingle(Data.CoreDataProperties["InputValue"].Value, CultureInfo.CurrentUICulture);
                        float maximumValue = Convert.ToSingle(Data.CoreDataProperties["InputValue"].DataItem.Max);
                        float minimumValue = Convert.ToSingle(Data.CoreDataProperties["InputValue"].DataItem.Min);

                        // Raw value string, a space, then the unit.
                        PdInputMainValue = Data.CoreDataProperties["InputValue"].Value + " " +
                        Data.CoreDataProperties["InputValue"].DataItem.Unit;

                        // Maps the value onto the range, rounded to one decimal. Example: min 0,
                        // max 200, current 50 gives 50/200*100 = 25.0. Float division does not
                        // throw when max equals min: a nonzero difference gives an infinity, and
                        // 0/0 gives NaN, which fails both comparisons and falls to the last
                        // branch.
                        var asPercent = Math.Round((double) ((currentValue - minimumValue) / (maximumValue - minimumValue) * 100), 1);

                        if(asPercent < 0)
                        {
                            // Example: min 0, max 200, current -10 gives -5.0, so only "< 0" is
                            // shown.
                            PdInputDetailValue = Resources.ObserveUiInPercent + " < 0";
                        }
                        else if(asPercent > 100)
                        {
                            // Example: current 250 with min 0 and max 200 gives 125.0, so only ">
                            // 100" is shown.
                            PdInputDetailValue = Resources.ObserveUiInPercent + " > 100";
                        }
                        else
                        {
                            // No separator is added here between the label and the number.
                            PdInputDetailValue = Resources.ObserveUiInPercent + asPercent.ToString(CultureInfo.CurrentUICulture);
                        }

                        PdInputGaugeVm.Update(minimumValue, maximumValue, 0.15f, 1, currentValue);

                        // A new sample object is created on every update and handed to the chart,
                        // with the same range and value as the gauge.
                        var vm = new TrendDataVm();
                        vm.Update(minimumValue, maximumValue, 0.15f, 1, currentValue, Data.CoreDataProperties["InputValue"].DataItem.Unit);

                        // IsTrendDataResetCondition clears its flag as it reads it, so a reset
                        // request affects one update only. The fault argument is true only after a
                        // disturb event, when both flags are set.
                        PdInputTrendChartViewModel.Update(
                            IsTrendDataResetCondition(),
                            IsConnected && IsPageFault,
                            vm,
                            DateTime.Now);
                    }
                }
                catch(Exception ex)
                {
                    // Missing keys, unparsable values and chart errors are logged and swallowed,
                    // so the timer keeps firing and the next tick tries again.
                    Logger.Error(ex, nameof(UpdateInputProcessData));
                }
            });
        }

        /// <summary>
        ///     Executes the action for the given action id.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        public override void OnCustomActionInvoke(int actionId)
        {
            // Captured by both lambdas; it stays empty when the dialog is cancelled, and the
            // continuation checks for that.
            var saveFileName = string.Empty;

            // The dialog runs sequentially on the UI thread, and the file is written afterwards in
            // a background continuation.
            UserInterfaceFunctionComponent.DtmOperation.Execute(
            (context, token) =>
            {
                var dialog = new System.Windows.Forms.SaveFileDialog();

                // The log folder is built under the parent of the common documents folder and
                // created if absent; with no parent, the dialog opens at its default folder.
                var appFolder = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments));

                if(appFolder.Parent != null)
                {
                    string path = appFolder.Parent.FullName + "\\Telsarel\\Act20pTmr\\Logs";

                    if(!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    dialog.InitialDirectory = path;
                }

                dialog.Filter = "CSV Files|*.csv";

                // Only Cancel returns early; any other result takes the chosen file name.
                if(dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }

                saveFileName = dialog.FileName;
            },
            null,
            null,
            DtmOperationExecutionType.Sequential,
            DtmOperationThreadType.ForceUiThread,
            nameof(OnCustomActionInvoke),
            nameof(OnCustomActionInvoke)).ContinueWith(
            (operation, previousOperation) =>
            {
                // An empty name means no file was chosen, so nothing is written and no message is
                // shown.
                if(saveFileName.Length == 0)
                {
                    return;
                }

                try
                {
                    using(var writer = new CsvFileWriter(saveFileName, ","))
                    {
                        // The timer's display update blocks on this lock for the whole export.
                        lock(_lock)
                        {
                            writer.WriteRow(new List<string>
                            {
                                Resources.ObserveUiConfiguration,
                            });

                            foreach(KeyValuePair<string, CoreDataProperty> kvp in Data.CoreDataProperties)
                            {
                                // Skips properties whose item name starts with "special:" and
                                // process values. Each remaining property becomes a row of label,
                                // default display value and unit.
                                if (!kvp.Value.DataItem.Name.StartsWith("special:") && !kvp.Value.DataItem.ProcessValue)
                                {
                                    writer.WriteRow(new List<string>()
                                    {
                                        kvp.Value.DataItem.Label,
                                        kvp.Value.DefaultValueDisplay,
                                        kvp.Value.DataItem.Unit
                                    });
                                }
                            }

                            // Two line breaks leave blank lines between the configuration section
                            // and the process data section.
                            writer.WriteText("\n");
                            writer.WriteText("\n");

                            writer.WriteRow(new List<string>
                            {
                                Resources.ObserveUiProcessData,
                            });

                            var localRow = new List<string>();
                            localRow.Add(Resources.ObserveUiDate);
                            localRow.Add(Resources.ObserveUiTime);
                            // Header cell for the value column in the form "Label [Unit]".
                            localRow.Add($"{Data.CoreDataProperties["InputValue"].DataItem.Label} [{Data.CoreDataProperties["InputValue"].DataItem.Unit}]");
                            writer.WriteRow(localRow);

                            // One list is reused and cleared for every sample row.
                            localRow = new List<string>();
                            for(int i = 0; i < PdInputTrendChartViewModel.ProcessDataCollection.Count; i++)
                            {
                                localRow.Clear();

                                // Date and time go into separate columns, both formatted with the
                                // UI culture.
                                localRow.Add(
                                    PdInputTrendChartViewModel.ProcessDataCollection[i].DateTime.ToString(
                                        "dd-MM-yyyy",
                                        CultureInfo.CurrentUICulture));

                                localRow.Add(
                                    PdInputTrendChartViewModel.ProcessDataCollection[i].DateTime.ToString(
                                        "HH:mm:ss",
                                        CultureInfo.CurrentUICulture));

                                // Samples without a value produce a row with only the date and
                                // time.
                                if (PdInputTrendChartViewModel.ProcessDataCollection[i].Value != null)
                                {
                                    localRow.Add(PdInputTrendChartViewModel.ProcessDataCollection[i].Value.Value.CultureFormat(Data.CoreDataProperties["InputValue"].DataItem.DisplayFormat));
                                }

                                writer.WriteRow(localRow);
                            }
                        }

                        UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(Resources.SaveToFileSuccessful, Resources.ExportToFile, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
                catch(Exception ex)
                {
                    // Any failure while writing is shown to the user with the exception message
                    // and also logged.
                    UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(Resources.SaveToFileFailed + "\n" + ex.Message, Resources.ExportToFile, MessageBoxButton.OK, MessageBoxImage.Hand);

                    Logger.Error(ex, nameof(OnCustomActionInvoke));
                }
            }, DtmOperationThreadType.Background);
        }

        /// <summary>
        /// Read-and-clear flag: returns the stored value and writes "False" back, so a true value
        /// is reported to one caller only.
        /// </summary>
        private bool IsTrendDataResetCondition()
        {
            var ret = Convert.ToBoolean(Data.CoreDataProperties["ResetTrendCondition"].Value);

            Data.CoreDataProperties["ResetTrendCondition"].Value = Convert.ToString(false);

            return ret;
        }

        /// <summary>
        /// RefreshPage sets only IsPageBusy, so periodic refreshes leave export enabled. Export is
        /// blocked during the first load and after an offline event, which sets IsConnected to
        /// false and IsPageFault to true.
        /// </summary>
        private bool IsExportEnabled()
        {
            if (ShowPageBusyMessage && IsPageBusy)
            {
                return false;
            }

            if (!IsConnected && IsPageFault)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Refreshes the page and all action buttons.
        /// </summary>
        public override void RefreshPage()
        {
            Logger.Info("Refreshing page");

            // Cleared in the UI-thread continuation once the buttons have been redrawn.
            IsPageBusy = true;

            UserInterfaceFunctionComponent.DtmOperation.Execute(
                (context, token) =>
                {
                    ReadData();
                },
                threadType: DtmOperationThreadType.Background)
                .ContinueWith(
                    (operation, previousOperation) =>
                    {
                        // Re-evaluates button states, including IsExportEnabled, after connection
                        // flags may have changed.
                        RefreshActionButtonDisplay();

                        IsPageBusy = false;
                    },
                    DtmOperationThreadType.ForceUiThread);
        }

        /// <summary>
        ///     Reads the data from the connected DTM device.
        /// </summary>
        public override void ReadData()
        {
            // Read from online parameters:
            var onlineData = _dataContext.ReadData(Filter.Online, Data) as ICoreParameterDataIdValue;

            // Read from local parameters:
            var offlineData = Data as ICoreParameterData;

            // A null result, or one that is not ICoreParameterDataIdValue after the as-cast, takes
            // the uncertain branch.
            if(onlineData?.ParameterDetails != null)
            {
                foreach(var parameter in onlineData.ParameterDetails)
                {
                    // First throws if an online key has no local property with the same key, and
                    // the exception leaves ReadData.
                    offlineData.CoreDataProperties.First(p => p.Key.Equals(parameter.Key)).Value.SetInternalValue(parameter.Value);
                }

                offlineData.CoreDataProperties.Values.ForEach(p => p.IsUncertain = false);
                // Accepts the changes only after every online value is copied and every property
                // is marked certain.
                Data.AcceptChanges();
                Data.HasUncertains = false;
            }
            else
            {
                // Local values are kept as they were, but every property is flagged uncertain.
                offlineData.CoreDataProperties.Values.ForEach(p => p.IsUncertain = true);
                Data.HasUncertains = true;
            }
        }

        /// <summary>
        /// Dtms the specific event occured.
        /// </summary>
        /// <param name="eventMessages">The event messages.</param>
        public override void DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            // Cast throws InvalidCastException if any message is not a CoreDtmEventMessage.
            Logger.Info($"DtmSpecificEventOccured: {string.Join(",", eventMessages.Cast<CoreDtmEventMessage>().Select(e => e.Topic.Id))}");

            foreach(var msg in eventMessages.Cast<CoreDtmEventMessage>())
            {
                // Disturb means connected but faulted, online clears the fault, and offline
                // disconnects and requests the page to close. Other topics are ignored, and a
                // later message in the same list overrides an earlier one.
                if(UiTopics.ConnectionDisturbTopic.Id == msg.Topic.Id)
                {
                    IsConnected = true;
                    IsPageFault = true;
                }
                else if(UiTopics.ConnectionOnlineTopic.Id == msg.Topic.Id)
                {
                    IsConnected = true;
                    IsPageFault = false;
                }
                else if(UiTopics.ConnectionOfflineTopic.Id == msg.Topic.Id)
                {
                    IsConnected = false;
                    IsPageFault = true;
                    UserInterfaceFunctionComponent.Function.SendCloseRequest();
                }
            }
        }

        /// <summary>
        /// Called when the user interface will be closed.
        /// </summary>
        /// <param name="cancellable">
        /// True if the object can be canceled, otherwise false.
        /// </param>
        public override void OnClose(bool cancellable)
        {
            try
            {
                // Stops further ticks; a tick that is already running may still finish.
                _timer?.Stop();

                UserInterfaceFunctionComponent.DtmOperation.CancelAll("Observe");
            }
            catch(Exception ex)
            {
                // Errors are logged and not rethrown, so closing continues.
                Logger.Error(ex, nameof(OnClose));
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if(disposing)
            {
                // The timer is the only resource released; the finalizer path passes false and
                // does nothing.
                _timer?.Close();
                _timer?.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Finalizes an instance of the <see cref="TemperatureMonitorObservePageViewModel"/> class.
        /// </summary>
        ~TemperatureMonitorObservePageViewModel()
        {
            Dispose(false);
        }
    }
}
