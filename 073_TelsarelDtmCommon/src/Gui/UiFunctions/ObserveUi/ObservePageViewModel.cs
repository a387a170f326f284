/*
 * Drives the observe page: a one-second timer asks for fresh raw parameter data, and each received
 * value set is queued as a UI-thread operation that records changed values in a shared dictionary
 * and pushes them, with a trend-reset flag and an error flag, into one control view model per
 * process data entry. Control view models and process data entries are paired by position, so both
 * lists must keep the order of the sequence given to the constructor. Error responses set the
 * error flag and redraw with the last known values. Export writes configuration rows and the
 * buffered trend samples to a CSV file the user picks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Enumerations;
using Cynorix.Dtm.Ui;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.ParameterExposure;
using System.Threading; 
using SydaRio.Utils.Log;
using System.Windows.Controls;
using Type = System.Type;
using DataSource = SydaRio.DtmManager.ParameterExposure.DataSource;
using Telsarel.Dtm.Common.Resources;
using System.IO;
using System.Windows;
using System.Globalization;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    public class ObservePageViewModel : PageViewModel
    {

        #region properties

        public DataTemplateSelector ProcessControlsDataTemplateSelector { get; }
        public ObservableCollection<IProcessDataUiControlViewModel> ProcessDataControlViewModels { get; }

        #endregion

        #region private members

        /// <summary>
        /// Process data definitions in constructor order; entry i matches
        /// ProcessDataControlViewModels[i] and supplies the updaters whose source ids are
        /// requested.
        /// </summary>
        private readonly List<IProcessDataUi> _processDataUi;
        /// <summary>
        /// Last known value per parameter id. The first non-empty update fixes its key set, and
        /// later updates only overwrite existing keys. The control update and the CSV export both
        /// read it.
        /// </summary>
        private readonly Dictionary<string, ParameterUiInfo> _processParameterUiInfos;
        /// <summary>
        /// Copy of the configuration updater's source ids, added to every read request, so changes
        /// to these values reach UpdatePeriodicControlData and can set the trend-reset flag.
        /// </summary>
        private readonly IList<string> _resetTrendDataParameters;
        private readonly ConfigurationData _configurationDataUi;
        /// <summary>
        /// Set by ProcessMessage for an error response and cleared for any other response; passed
        /// to every control on each update pass.
        /// </summary>
        private bool _bErrorCondition;
        private bool _isInErrorMode;
        private string _errorDescription;
        
        #endregion

         #region constructor

        public ObservePageViewModel(IEnumerable<IProcessDataUi> processDataUi, ConfigurationData configurationData, DataTemplateSelector dataTemplateSelector)
        {
            ProcessControlsDataTemplateSelector = dataTemplateSelector;
            // The sequence is enumerated twice, here and in CreateControlviewModels. It must yield
            // the same items in the same order both times, or the index pairing in
            // UpdateProcessDataControlViewModels breaks.
            _processDataUi = new List<IProcessDataUi>(processDataUi);
            ProcessDataControlViewModels = new ObservableCollection<IProcessDataUiControlViewModel>();
            CreateControlviewModels(processDataUi);
            _processParameterUiInfos = new Dictionary<string, ParameterUiInfo>();
            _resetTrendDataParameters = new List<string>(configurationData.ConfigurationDataUpdater.SourceParameterIds);
            _configurationDataUi = configurationData;
            // Stays true until the first update pass that has stored values, which clears it.
            Initializing = true;
            _bResetTrendData = false;
            _bErrorCondition = false;
        }

        #endregion

        #region progress report hooks for our boot-thing

        private bool _bInitializing;
        private bool _bResetTrendData;

        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged.
        /// </summary>
        public bool Initializing
        {
            get
            {
                return _bInitializing;
            }
            set
            {
                _bInitializing = value;
                InvokePropertyChanged("Initializing");
            }
        }
        
        #endregion

        #region periodic update (Observe)

        /// <summary>
        /// Thread-pool timer driving the periodic reads; null while the page is not loaded.
        /// </summary>
        private Timer _timer;

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            StartCyclicUpdates();
        }

        private void StartCyclicUpdates()
        {
            // Disposing any previous timer first keeps a repeated load from leaving two timers
            // running.
            StopCyclicUpdates();
            // Due time 0 fires the first tick at once, then every 1000 ms; the callback runs on a
            // thread-pool thread, not the UI thread.
            _timer = new Timer(
                state =>
                {
                    RefreshControlData(DataSource.RawData);

                }, null, 0, 1000);
        }

        public override void PageControlUnloaded()
        {
            // The timer is stopped before cancelling, so no new tick can queue more work after
            // CancelAll clears operations started under the "Observe" key, which is the key
            // UpdateControlData uses.
            StopCyclicUpdates();
            DtmUiViewModel.UserInterfaceFunctionComponent.DtmOperation.CancelAll("Observe");
            base.PageControlUnloaded();
        }

        /// <summary>
        /// Merges a received value set into the stored snapshot. The first call copies every entry.
        /// Later calls find entries whose serialized value differs and set the trend-reset flag
        /// when any of them is a configuration source id. If anything changed, they then overwrite
        /// every stored key with the received value. Example: stored A=1, B=2 and received A=1, B=5
        /// give one changed entry, B; if B is a configuration source id the flag turns true, and
        /// both A and B are rewritten.
        /// </summary>
        public virtual void UpdatePeriodicControlData(Dictionary<string, ParameterUiInfo> parameterUiInfos)
        {
            try
            {
                // copy data if dictionary is empty at the start
                if (_processParameterUiInfos.Count == 0)
                {
                    // Entries are copied one by one into the stored dictionary; this first pass
                    // leaves the trend-reset flag untouched.
                    foreach (var entry in parameterUiInfos)
                    {
                        _processParameterUiInfos.Add(entry.Key, entry.Value);
                    }
                }
                else
                {
                    //filter the data which changed
                    var processInfos = parameterUiInfos.Where(entry => entry.Value.SerializedValue != _processParameterUiInfos[entry.Key].SerializedValue).ToDictionary(entry => entry.Key, entry => entry.Value);
                    // if a value of our trend parameters changed, we need to reset our trend plot since we received some new initial values
                    _bResetTrendData = processInfos.Keys.Intersect(_configurationDataUi.ConfigurationDataUpdater.SourceParameterIds).Any();

                    // do we have a new updated values in the end we update our parameter dictionary
                    if (processInfos.Count > 0)
                    {
                        // update only the parameterUiInfos where we have a running control
                        foreach (var info in parameterUiInfos.Where(x => _processParameterUiInfos.ContainsKey(x.Key)))
                        {
                            // Keys absent from the stored snapshot are ignored, so the key set
                            // never grows after the first call.
                            _processParameterUiInfos[info.Key] = info.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogException("UpdateParameterUiInfos", ex);
            }
        }
        #endregion

        #region update

        /// <summary>
        /// Queues the update as a UI-thread operation under the "Observe" key, so changes to the
        /// stored dictionary and to the control view models happen on the UI thread.
        /// </summary>
        public override void UpdateControlData(Dictionary<string, ParameterUiInfo> parameterUiInfos)
        {

            // Returns before queueing while the owning view model is closing; the cast assumes
            // DtmUiViewModel is an ObserveUiViewModel.
            if (((ObserveUiViewModel)DtmUiViewModel).IsClosing)
            {
                return;
            }

            DtmOperation updateOperation = new DtmOperation(
                "UpdateUi",
                context =>
                {
                    // Checked again because the operation runs later, and closing may have started
                    // in the meantime.
                    if (((ObserveUiViewModel)DtmUiViewModel).IsClosing)
                    {
                        return;
                    }

                    // Both methods called below catch and log their own exceptions, so
                    // OperationEnded is still reached after a failed update.
                    DtmUiViewModel.OperationStarted();
                    
                    // Order matters: the snapshot and the trend-reset flag must be updated before
                    // they are pushed to the controls.
                    UpdatePeriodicControlData(parameterUiInfos);
                    UpdateProcessDataControlViewModels();

                    DtmUiViewModel.OperationEnded();
                });

            DtmUiViewModel.UserInterfaceFunctionComponent.DtmOperation.Start(
                "Observe",
                updateOperation,
                DtmOperationExecutionType.LowPriorityCoalescing,
                DtmOperationThreadType.UiThread
            );
        }

        #endregion
        #region Update ProcessDataControl

        /// <summary>
        /// Pushes the stored snapshot into each control view model, pairing control i with process
        /// data i, and gives all of them the same timestamp, the trend-reset flag and the error
        /// flag. Does nothing until the first values arrive.
        /// </summary>
        public void UpdateProcessDataControlViewModels()
        {
            try
            {
                if (_processParameterUiInfos.Count != 0)
                {
                    int i = 0;
                    // One timestamp for the whole pass, so all controls record this update at the
                    // same time.
                    DateTime currenttimestamp = DateTime.Now;

                    //ProcessDataControlViewModels is list of ProcessDataUiControlViewModel i.e ProcessAlarmDataUiControlViewModel and ProcessValueDataUiControlViewModel
                    //each views an instance of respective type.
                    foreach (IProcessDataUiControlViewModel processDataUiControlViewModel in ProcessDataControlViewModels)
                    {
                        processDataUiControlViewModel.Update(_processDataUi[i], _processParameterUiInfos, currenttimestamp, _bResetTrendData, _bErrorCondition);
                        i++;
                    }
                    // The reset is applied once; the next pass sends false unless another
                    // configuration change sets the flag again.
                    _bResetTrendData = false;
                    if (Initializing==true)
                        Initializing = false;
                }
            }
            catch (Exception exception)
            {
                LogException("UpdateUi", exception);
            }
        }

        #endregion

        #region export

        /// <summary>
        /// Export runs in two steps. First the file dialog is shown on the UI thread. Then the CSV
        /// is written as a continuation on the UI thread. An empty saveFileName means the dialog was
        /// cancelled.
        /// </summary>
        public void ExportChartData()
        {
            // Shared through the closures: the dialog step writes it and the continuation reads
            // it.
            string saveFileName = string.Empty;

            var pickSaveFileName = new DtmOperation("ExportChart",
                context =>
                {
                    System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                    // The initial folder sits under the parent of the common documents folder and
                    // is created when missing, before the dialog opens.
                    DirectoryInfo dirInfo = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments));
                    string Telsarel_folderinpublicdoc = dirInfo.Parent.FullName + "\\Telsarel\\ACT20P-UI-AO-DO-LP\\Logs";

                    if (!System.IO.Directory.Exists(Telsarel_folderinpublicdoc))
                    {
                        System.IO.Directory.CreateDirectory(Telsarel_folderinpublicdoc);
                    }

                    saveFileDialog.InitialDirectory = Telsarel_folderinpublicdoc;
                    saveFileDialog.Filter = "CSV Files|*.csv";

                    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                        return; //can cause ambugity with goroutine as continueWitow will be executed even after return

                    saveFileName = saveFileDialog.FileName;
                });

            DtmUiViewModel.UserInterfaceFunctionComponent.DtmOperation.Start(
                pickSaveFileName,
                DtmOperationExecutionType.LowPriorityCoalescing,
                DtmOperationThreadType.UiThread
            );

            // The continuation also runs on the UI thread. An empty name ends it before any file
            // is opened or message box shown.
            pickSaveFileName.ContinueWith(
                    (nextoperation, previousOperation) =>
                    {
                        if (saveFileName.Length == 0) return;
                        try
                        {

                            // The writer is disposed at the end of the using block, before the
                            // success message appears. Any exception inside, including from the
                            // casts and indexers below, goes to the catch, which shows the failure
                            // message and logs it.
                            using (var writer = new CsvFileWriter(saveFileName, ","))
                            {
                                // Only stored values whose ids are configuration source ids are
                                // passed to the configuration updater.
                                var processInfos = _processParameterUiInfos.Where(d => _configurationDataUi.ConfigurationDataUpdater.SourceParameterIds.Contains(d.Key)).ToDictionary(x => x.Key, x => x.Value);

                                // The cast requires the updater to return a List<List<string>>;
                                // each inner list becomes one CSV row.
                                List<List<string>> configData = (List<List<string>>)_configurationDataUi.ConfigurationDataUpdater.Update(processInfos, null);

                                writer.WriteRow(
                                    new List<string>()
                                    {UserInterfaceLabels.Observe_Configuration});

                                //Write configuration data to csv file.
                                foreach (var definition in configData)
                                {
                                    List<string> element = new List<string>();
                                    foreach (var i in definition)
                                    {
                                        element.Add(i);
                                    }
                                    writer.WriteRow(element);
                                }
                                // The two newlines separate the configuration block from the
                                // process data block.
                                writer.WriteText("\n");
                                writer.WriteText("\n");
                                
                                //Write processed data to csv file.
                                writer.WriteRow(new List<string>() {UserInterfaceLabels.Observe_ProcessData});
                                List<string> titleRow = new List<string>();
                                List<string> valueRow = new List<string>();
                                titleRow.Add(UserInterfaceLabels.Observe_Date);
                                titleRow.Add(UserInterfaceLabels.Observe_Time);
                                // Header columns are Date, Time, then one title per control. Value
                                // controls append the unit of their first trend sample, so title
                                // Temperature with unit °C gives "Temperature [°C]". This needs at
                                // least one sample in each value control's trend collection.
                                for (int i = 0; i < ProcessDataControlViewModels.Count; ++i)
                                {
                                    if (ProcessDataControlViewModels[i].GetType() ==
                                        typeof(ProcessValueDataUiControlViewModel))
                                    {
                                        //add unit name of the process data with real value case.
                                        titleRow.Add(
                                            $"{ProcessDataControlViewModels[i].Title} [{ProcessDataControlViewModels[i].TrendChartViewModel.ProcessDataCollection[0].Unit}]");
                                    }
                                    else
                                    {
                                        titleRow.Add(ProcessDataControlViewModels[i].Title);
                                    }
                                }

                                writer.WriteRow(titleRow);

                                // The row count is the smallest trend sample count among controls
                                // 0, 1 and 2, so at least three controls are needed. For example,
                                // 10, 8 and 12 samples give 8 rows. Samples are matched across
                                // controls by their index j.
                                int count = Math.Min(Math.Min(ProcessDataControlViewModels[0].TrendChartViewModel.ProcessDataCollection.Count,ProcessDataControlViewModels[1].TrendChartViewModel.ProcessDataCollection.Count),ProcessDataControlViewModels[2].TrendChartViewModel.ProcessDataCollection.Count);
                                int minSampleAvailable = count;
                               
                                for (int j = 0; j < minSampleAvailable; ++j)
                                {
                                    valueRow.Clear();
                                    for(int i = 0; i < ProcessDataControlViewModels.Count; ++i)
                                    {
                                        // The date and time columns come from sample j of the
                                        // first control only and are written once per row.
                                        if (i == 0 ) //date time field
                                        {
                                            valueRow.Add(ProcessDataControlViewModels[i].TrendChartViewModel.ProcessDataCollection[j].DateTime.ToString("dd-MM-yyyy", CultureInfo.CurrentUICulture));
                                            valueRow.Add(ProcessDataControlViewModels[i].TrendChartViewModel.ProcessDataCollection[j].DateTime.ToString("HH:mm:ss", CultureInfo.CurrentUICulture));
                                        }
                                        
                                        // A null sample adds an empty cell, so later values in that
                                        // row keep their columns.
                                        if (ProcessDataControlViewModels[i].TrendChartViewModel.ProcessDataCollection[j].Value != null)
                                        {
                                            
                                            if (ProcessDataControlViewModels[i].GetType() ==
                                                typeof(ProcessAlarmDataUiControlViewModel))
                                            {
                                                
                                                // An alarm sample of exactly 1.0 is written as the
                                                // ON label; any other non-null value, such as 0.0,
                                                // is written as the OFF label.
                                                if (ProcessDataControlViewModels[i].TrendChartViewModel
                                                    .ProcessDataCollection[j].Value == 1.0f)
                                                {
                                                    valueRow.Add(UserInterfaceLabels.ScreenText_UpperCase_OnLabel);
                                                }
                                                else
                                                {
                                                    valueRow.Add(UserInterfaceLabels.ScreenText_UpperCase_OffLabel);
                                                }
                                            }
                                            else
                                            {
                                                // Value samples are formatted with the current UI
                                                // culture, as are the date and time columns above.
                                                valueRow.Add(ProcessDataControlViewModels[i].TrendChartViewModel
                                                    .ProcessDataCollection[j].Value.Value.ToString(CultureInfo.CurrentUICulture));
                                            }
                                        }
                                        else
                                        {
                                            valueRow.Add(string.Empty);
                                        }
                                    }
                                    writer.WriteRow(valueRow);
                                }
                            }
                           
                            DtmUiViewModel.UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(
                                InstructionAndOtherMessages.SaveToFileSuccessful,
                                UserInterfaceLabels.ScreenText_ExportToFile,
                                System.Windows.MessageBoxButton.OK,
                                System.Windows.MessageBoxImage.Asterisk);//exporting successful
                        }
                        catch (Exception e)
                        {
                            //catch file IO errors 
                            DtmUiViewModel.UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(
                                InstructionAndOtherMessages.SaveToFileFailed + "\n" + e.Message,
                                UserInterfaceLabels.ScreenText_ExportToFile,
                                System.Windows.MessageBoxButton.OK,
                                System.Windows.MessageBoxImage.Error);//exporting failed
                            LogException("Export chart data", e);
                        }
                    },
                    DtmOperationThreadType.UiThread);
        }
             
        #endregion
        #region private methods
        
        /// <summary>
        /// Builds a single control data request for this page, carrying the given data source and
        /// the distinct parameter ids of all process data entries.
        /// </summary>
        protected override IEnumerable<DtmRequestMessage> CreateReadRequests(DataSource dataSource)
        {
            var result = new List<DtmRequestMessage>();
            // add the request messages for the control data request

            GetControlDataRequest controlData = new GetControlDataRequest(GetInvokeId()) {PageId = PageId,  DataSource = dataSource, ParameterIds = GetContainedParameterIds() };
            result.Add(controlData);
          
            return result;
        }
        /// <summary>
        /// Creates one control view model per process data entry, in order, choosing the alarm or
        /// value type from ProcessDataType. Any other type throws, which aborts the constructor.
        /// </summary>
        protected virtual void CreateControlviewModels(IEnumerable<IProcessDataUi> processDataUi)
        {
            foreach (var processData in processDataUi)
            {
                if (processData.ProcessDataType == ProcessDataTypes.Alarm)
                {
                    ProcessDataControlViewModels.Add(new ProcessAlarmDataUiControlViewModel() { Title = processData.Title });
                }
                else if (processData.ProcessDataType == ProcessDataTypes.Value)
                {
                    ProcessDataControlViewModels.Add(new ProcessValueDataUiControlViewModel() { Title = processData.Title });
                }
                else
                {
                    
                    throw new Exception();
                }
            }
        }

        #endregion

        #region response and request handling

        /// <summary>
        /// Error responses set the error flag, pick an icon and message by whether the description
        /// contains "Not all parameters valid", and redraw with the stored values. Other responses
        /// clear the flag and go to the base handler. In both cases the error state is passed to
        /// the owning view model.
        /// </summary>
        protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            ErrorData errorUiData = new ErrorData();
            if (dtmResponseMessage is ErrorResponse)
            {
                var errorResponse = dtmResponseMessage as ErrorResponse;
                _bErrorCondition = true;
                errorUiData.IsInError = true;
                // common error handling
                errorUiData.ErrorHeading = "Error";
                if (errorResponse.ErrorDescription.Contains("Not all parameters valid"))
                {
                    errorUiData.ErrorImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.Common.TorteVo;component/Resources/Images/FdtIcons/device failure.ico");
                    errorUiData.ErrorDescription = InstructionAndOtherMessages.ErrorMessage_InvalidParameters;
                }
                else
                {
                    errorUiData.ErrorImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.Common.TorteVo;component/Resources/Images/FdtIcons/DisconnectedDisturbed.ico");
                    errorUiData.ErrorDescription = InstructionAndOtherMessages.ErrorMessage_ConnectionIssues;
                }

                // Passing the stored dictionary back in compares each entry with itself, so
                // nothing counts as changed and the trend-reset flag becomes false. The controls
                // are then redrawn with the error flag set.
                UpdateControlData(_processParameterUiInfos);
            }
            else
            {
                _bErrorCondition = false;
                errorUiData.IsInError = false;
                base.ProcessMessage(dtmResponseMessage);
            }
            
            ((ObserveUiViewModel)DtmUiViewModel).UpdateErrorState(errorUiData);
            
        }
        #endregion

        #region private
        /// <summary>
        /// Does nothing when no timer exists; setting the field to null marks the timer as stopped
        /// for later calls.
        /// </summary>
        private void StopCyclicUpdates()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }
        /// <summary>
        /// Gathers the source ids of the four updaters of every process data entry plus the
        /// configuration ids. Distinct removes repeats and keeps first-seen order, so ids A, B from
        /// one entry and B, C from another give A, B, C.
        /// </summary>
        private IList<string> GetContainedParameterIds()
        {
            var parameterList = new List<string>();

            foreach (var processData in _processDataUi)
            {
                parameterList.AddRange(processData.MainValueUpdater.SourceParameterIds);
                parameterList.AddRange(processData.DetailValueUpdater.SourceParameterIds);
                parameterList.AddRange(processData.GaugeValueUpdater.SourceParameterIds);
                parameterList.AddRange(processData.TrendDataUpdater.SourceParameterIds);
                // The configuration ids are added once per entry, and Distinct below collapses the
                // repeats. With no process data entries, they are not included either.
                parameterList.AddRange(_resetTrendDataParameters);
            }

            return parameterList.Distinct().ToList();
        }
        #endregion

    }
}
