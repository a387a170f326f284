/*
 * Drives an observe page that shows one control per process data entry and can export their trends
 * to CSV. When the page loads, it registers a cyclic read of all contained parameter ids and
 * starts a one-second timer. Device events reach UpdatePeriodicControlData, which stores the
 * latest parameter infos. Each timer tick queues UpdateProcessDataControlViewModels on the DTM GUI
 * thread to push those infos into the controls. The parameter dictionary and the reset-trend and
 * error flags are the state shared by the event path, the timer path and the export. Unloading the
 * page disposes the timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.IO;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm;
using SydaRio.DtmManager;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi;
using Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    public class ObservePageViewModel : PageViewModel
    {
        /// <summary>
        /// Process data entries in constructor order; entry i feeds the control view model at index
        /// i.
        /// </summary>
        private readonly List<IProcessDataUi> _processDataUi;
        /// <summary>
        /// Latest parameter infos by parameter id; the first non-empty batch fixes the set of keys,
        /// and later batches only overwrite existing keys.
        /// </summary>
        private readonly Dictionary<string, ParameterUiInfo> _processParameterUiInfos;
		private readonly ConfigurationData _configurationDataUi;
        private bool _bInitializing;
        /// <summary>
        /// UI refresh timer; null until the page loads and again after it unloads.
        /// </summary>
        private System.Threading.Timer _timer;
        /// <summary>
        /// Configuration source parameter ids, added to the subscribed ids so configuration changes
        /// also arrive as data updates.
        /// </summary>
        private readonly IList<string> _resetTrendDataParameters;
        /// <summary>
        /// Set by a data batch that contains a configuration parameter, passed to the next UI
        /// update, then cleared.
        /// </summary>
        private bool _bResetTrendData;
        /// <summary>
        /// Current device error state, set by error events and passed into every control update.
        /// </summary>
        private bool _bErrorCondition;

        public ObservePageViewModel(IEnumerable<IProcessDataUi> processDataUi, ConfigurationData configurationData, DataTemplateSelector dataTemplateSelector)
        {
            ProcessControlsDataTemplateSelector = dataTemplateSelector;

            // Copied into a list so entries can be indexed by position alongside the control view
            // models.
            _processDataUi = new List<IProcessDataUi>(processDataUi);
            ProcessDataControlViewModels = new ObservableCollection<IProcessDataUiControlViewModel>();
            // Adds one control view model per entry in the same order, which the index pairing in
            // UpdateProcessDataControlViewModels relies on.
            CreateControlviewModels(processDataUi);

            _processParameterUiInfos = new Dictionary<string, ParameterUiInfo>();
            _resetTrendDataParameters = new List<string>(configurationData.ConfigurationDataUpdater.SourceParameterIds);
			_configurationDataUi = configurationData;

            // Stays true until the first UI update that finds stored parameter data.
            Initializing = true;
            _bResetTrendData = false;
            _bErrorCondition = false;
        }

        public DataTemplateSelector ProcessControlsDataTemplateSelector { get; }

        public ObservableCollection<IProcessDataUiControlViewModel> ProcessDataControlViewModels { get; }

        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged.
        /// </summary>
        public bool Initializing
        {
            get { return _bInitializing; }
            set
            {
                _bInitializing = value;
                InvokePropertyChanged(nameof(Initializing));
            }
        }

        /// <summary>
        /// The subscription is sent before the timer starts; until the first data batch arrives,
        /// each tick finds no data and does nothing.
        /// </summary>
        public override void PageControlLoaded()
        {
            base.PageControlLoaded();

            RegisterForDataUpdates();
            
            StartUiPeriodicRefresh();
        }

        /// <summary>
        /// Disposes the refresh timer so no further ticks are scheduled, then lets the base class
        /// unload.
        /// </summary>
        public override void PageControlUnloaded()
        {
            StopCyclicUpdates();
            
            base.PageControlUnloaded();
        }

        /// <summary>
        /// Handles a batch from an ObserveDataUpdateEventMessage by queuing a non-blocking
        /// operation with no thread type given. Errors are logged, not rethrown, and OperationEnded
        /// runs in finally, so it follows OperationStarted even when the update fails.
        /// </summary>
        public virtual void UpdatePeriodicControlData(Dictionary<string, ParameterUiInfo> parameterUiInfos)
        {
            var dtmInvokeOperation = new DtmOperation("UpdateParameterUiInfos",
                context =>
                {
                    try
                    {
                        DtmUiViewModel.OperationStarted();

                        // The first batch seeds the dictionary with every key it carries and skips
                        // the reset check.
                        if (_processParameterUiInfos.Count == 0)
                        {
                            foreach (KeyValuePair<string, ParameterUiInfo> item in parameterUiInfos)
                            {
                                _processParameterUiInfos.Add(item.Key, item.Value);
                            }

                            return;
                        }

                        // check if any config parameter is updated, then reset trend
                        _bResetTrendData = parameterUiInfos.Keys.Intersect(_configurationDataUi.ConfigurationDataUpdater.SourceParameterIds).Any();

                        // update process parameter
                        foreach (var parameterUiInfo in parameterUiInfos.Where(x => _processParameterUiInfos.ContainsKey(x.Key)))
                        {
                            // Ids that were not in the first batch are dropped, since only
                            // existing keys are overwritten.
                            _processParameterUiInfos[parameterUiInfo.Key] = parameterUiInfo.Value;
                        }
                    }
                    catch (Exception e)
                    {
                        this.LogException("UpdateParameterUiInfos", e);
                    }
                    finally
                    {
                        DtmUiViewModel.OperationEnded();
                    }
                });

            DtmUiViewModel.UserInterfaceFunctionComponent.DtmOperation.Start(dtmInvokeOperation,
                DtmOperationExecutionType.NonBlockingAsync);
        }

        /// <summary>
        /// Timer callback path: queues a non-blocking operation on the DTM GUI thread that feeds
        /// each control view model the stored infos, the reset flag and the error flag.
        /// </summary>
        public void UpdateProcessDataControlViewModels()
        {
            var dtmInvokeOperation = new DtmOperation("UpdateUi",
                context =>
                {
                    try
                    {
                        DtmUiViewModel.OperationStarted();

                        // Nothing is pushed until the first batch has been stored.
                        if (_processParameterUiInfos.Count != 0)
                        {
                            var i = 0;
                            // Every control receives the same timestamp in this tick.
                            var nowTime = DateTime.Now;
                            foreach (var controlViewModel in ProcessDataControlViewModels)
                            {
                                // Pairs by position: control view model i gets _processDataUi[i].
                                // For example, with entries [value, value, alarm], the third
                                // control gets the alarm entry.
                                controlViewModel.Update(_processDataUi[i], _processParameterUiInfos, nowTime, _bResetTrendData, _bErrorCondition);
                                ++i;
                            }
                            // Cleared only after every control has received it, so a reset applies
                            // to a single tick.
                            _bResetTrendData = false;
                            if (Initializing)
                            {
                                // The first pass that finds data ends the initializing state;
                                // later passes leave it false.
                                Initializing = false;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        this.LogException("UpdateUi", e);
                    }
                    finally
                    {
                        DtmUiViewModel.OperationEnded();
                    }
                });

            DtmUiViewModel.UserInterfaceFunctionComponent.DtmOperation.Start(dtmInvokeOperation,
                DtmOperationExecutionType.NonBlockingAsync, DtmOperationThreadType.DtmGui);
        }
		
		/// <summary>
		/// Asks for a target file on the DTM GUI thread, then writes the configuration and trend
		/// data as CSV in a continuation, and reports success or failure in a message box.
		/// </summary>
		public void ExportChartData()
        {
            // Captured by both lambdas; it stays empty when the dialog is cancelled, which makes
            // the continuation return without writing.
            var saveFileName = string.Empty;
            var dtmInvokeOperation = new DtmOperation("ExportChart",
                context =>
                {
                    var saveFileDialog = new SaveFileDialog();
                    // The default folder is built under the parent of the common documents folder
                    // and is created if it is missing, so the dialog can open there.
                    var institutionalParent = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments));
                    var dirPath = institutionalParent.Parent.FullName + "\\Telsarel\\ACT20P-UI-AO-DO-LP\\Logs";
                    if (!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                    saveFileDialog.InitialDirectory = dirPath;
                    // Only .csv files are offered in the dialog.
                    saveFileDialog.Filter = "CSV Files|*.csv";
                    if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }

                    saveFileName = saveFileDialog.FileName;
                });

            DtmUiViewModel.UserInterfaceFunctionComponent.DtmOperation.Start(dtmInvokeOperation, DtmOperationExecutionType.NonBlockingAsync, DtmOperationThreadType.DtmGui);

            // Writing runs after the dialog operation and on the DTM GUI thread, which also updates
            // the trends, so they do not change while they are written.
            dtmInvokeOperation.ContinueWith(
            (nextoperation, previousOperation) =>
            {
                if(saveFileName.Length == 0)
                {
                    return;
                }

                //CSV file formatting using comma as delimiter
                //CSV file structure:
                //
                //Configuration
                //² <Configuration values>
                //
                //Process Data
                //Date, Time, <ProcessValue1>, <ProcessValue2>, <ProcessValue3>, <Alarm1>, <Alarm2>
                //² <Process Values>
                try
                {
                    using (var objCsvFileWriter = new CsvFileWriter(saveFileName, ","))
                    {
                        // Takes the stored infos for the configuration source ids and lets the
                        // configuration updater turn them into rows. Its result is cast to a list
                        // of string lists, one inner list per CSV row.
                        var configurationParameters = _processParameterUiInfos.Where(d => _configurationDataUi.ConfigurationDataUpdater.SourceParameterIds.Contains(d.Key)).ToDictionary(x => x.Key, x => x.Value);
                        var configurationValues = (List<List<string>>)_configurationDataUi.ConfigurationDataUpdater.Update(configurationParameters, null);

                        //configuration heading
                        objCsvFileWriter.WriteRow(new List<string>
                        {
                            UserInterfaceLabels.Observe_Configuration
                        });

                        foreach(List<string> configuration in configurationValues)
                        {
                            List<string> configurationValuesRow = new List<string>();
                            foreach(string value in configuration)
                            {
                                configurationValuesRow.Add(value);
                            }

                            objCsvFileWriter.WriteRow(configurationValuesRow);
                        }

                        // Write 2 empty lines
                        objCsvFileWriter.WriteText("\n");
                        objCsvFileWriter.WriteText("\n");

                        //process data heading
                        objCsvFileWriter.WriteRow(new List<string>
                        {
                            UserInterfaceLabels.Observe_ProcessData
                        });

                        List<string> headerRow = new List<string>();
                        List<string> dataRow = new List<string>();

                        //CSV file header
                        headerRow.Add(UserInterfaceLabels.Observe_Date);
                        headerRow.Add(UserInterfaceLabels.Observe_Time);
                        // One header per control, in control order. A value control gets "Title
                        // [Unit]" using the unit of its first trend point, for example "Flow
                        // [bar]"; any other control gets its title alone. A value control with no
                        // trend points throws here and ends in the failure message.
                        for (int processDataCount = 0; processDataCount < ProcessDataControlViewModels.Count; processDataCount++)
                        {
                            if(ProcessDataControlViewModels[processDataCount].GetType() == typeof(ProcessValueDataUiControlViewModel))
                            {
                                headerRow.Add(string.Format("{0} [{1}]", ProcessDataControlViewModels[processDataCount].Title, ProcessDataControlViewModels[processDataCount].TrendChartViewModel.ProcessDataCollection[0].Unit));
                            }
                            else
                            {
                                headerRow.Add(ProcessDataControlViewModels[processDataCount].Title);
                            }
                        }

                        objCsvFileWriter.WriteRow(headerRow);

                        //CSV file process data
                        int minCountDataPoints = 0;
                        // The row count is the smallest trend length among the first three
                        // controls: for example, 120, 118 and 119 points give 118 rows. The
                        // expression needs at least three controls.
                        minCountDataPoints = Math.Min(Math.Min(ProcessDataControlViewModels[0].TrendChartViewModel.ProcessDataCollection.Count, ProcessDataControlViewModels[1].TrendChartViewModel.ProcessDataCollection.Count), ProcessDataControlViewModels[2].TrendChartViewModel.ProcessDataCollection.Count);
                        for (int dataPoints = 0; dataPoints < minCountDataPoints; dataPoints++)
                        {
                            dataRow.Clear();
                            for (int processDataCount = 0; processDataCount < ProcessDataControlViewModels.Count; processDataCount++)
                            {
                                //Write date and time
                                if (processDataCount == 0)
                                {
                                    // Date and time come from the first control's point; each row
                                    // then takes the point at index dataPoints from every control.
                                    dataRow.Add(ProcessDataControlViewModels[processDataCount].TrendChartViewModel.ProcessDataCollection[dataPoints].DateTime.ToString("dd-MM-yyyy", CultureInfo.CurrentUICulture));
                                    dataRow.Add(ProcessDataControlViewModels[processDataCount].TrendChartViewModel.ProcessDataCollection[dataPoints].DateTime.ToString("HH:mm:ss", CultureInfo.CurrentUICulture));
                                }

                                // A point without a value adds an empty cell, so the later
                                // cells of that row stay under their headers.
                                if (ProcessDataControlViewModels[processDataCount].TrendChartViewModel.ProcessDataCollection[dataPoints].Value.HasValue)
                                {
                                    //Write alarm data
                                    if (ProcessDataControlViewModels[processDataCount].GetType() == typeof(ProcessAlarmDataUiControlViewModel))
                                    {
                                        // An alarm point equal to 1 exports as the ON label, and
                                        // any other value exports as OFF.
                                        if (ProcessDataControlViewModels[processDataCount].TrendChartViewModel.ProcessDataCollection[dataPoints].Value.Value == 1f)
                                        {
                                            dataRow.Add(UserInterfaceLabels.ScreenText_UpperCase_OnLabel);
                                        }
                                        else
                                        {
                                            dataRow.Add(UserInterfaceLabels.ScreenText_UpperCase_OffLabel);
                                        }
                                    }
                                    else
                                    {
                                        //Write process data
                                        dataRow.Add(ProcessDataControlViewModels[processDataCount].TrendChartViewModel.ProcessDataCollection[dataPoints].Value.Value.ToString(CultureInfo.CurrentUICulture));
                                    }
                                }
                                else
                                {
                                    // An empty cell for a point without a value.
                                    dataRow.Add(string.Empty);
                                }
                            }

                            // One CSV row per data point index.
                            objCsvFileWriter.WriteRow(dataRow);
                        }
                    }
                    // Shown after the using block has closed the file.
                    DtmUiViewModel.UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(UserInterfaceLabels.SaveToFileSuccessful, UserInterfaceLabels.ScreenText_ExportToFile, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                catch (Exception e)
                {
                    // Any exception from creating the file, the configuration cast or indexing
                    // lands here: the user sees its message, and it is also logged.
                    DtmUiViewModel.UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(UserInterfaceLabels.SaveToFileFailed + "\n" + e.Message, UserInterfaceLabels.ScreenText_ExportToFile, MessageBoxButton.OK, MessageBoxImage.Error);
                    LogException("Export chart data", e);
                }
            },
                DtmOperationThreadType.DtmGui);
        }

        /// <summary>
        /// Builds a single read request for the given data source that covers every contained
        /// parameter id.
        /// </summary>
        protected override IEnumerable<DtmRequestMessage> CreateReadRequests(DataSource dataSource)
        {
	        var requests = new List<DtmRequestMessage>();
			var getControlDataRequest = new GetControlDataRequest(GetInvokeId())
            {
                PageId = PageId,
                DataSource = dataSource,
                ParameterIds = GetContainedParameterIds()
            };
	        requests.Add(getControlDataRequest);

            return requests;
		}

        /// <summary>
        /// Dispatches each event: data updates go to UpdatePeriodicControlData and error conditions
        /// go to UpdateErrorData; any other message type is ignored.
        /// </summary>
        protected override void HandleDtmSpecificEvent([SuppressMessage("ReSharper", "JoinDeclarationAndInitializer")] FdtList<DtmEventMessage> eventmessages)
        {
			foreach (var eventmessage in eventmessages)
            {
                if (eventmessage is ObserveDataUpdateEventMessage)
                {
                    var updateEvent = (ObserveDataUpdateEventMessage) eventmessage;
                    UpdatePeriodicControlData(updateEvent.ParameterInfos);
                }
                else if (eventmessage is ErrorConditionEventMessage)
                {
                    var errorConditionEvent = (ErrorConditionEventMessage)eventmessage;
                    UpdateErrorData(errorConditionEvent);
                }
            }
        }
		
        /// <summary>
        /// Virtual so derived pages can build other controls. Each entry adds exactly one control
        /// or throws, which keeps the indexes aligned with _processDataUi.
        /// </summary>
        protected virtual void CreateControlviewModels(IEnumerable<IProcessDataUi> processDataUi)
        {
            foreach (var pData in processDataUi)
            {
                if (pData.ProcessDataType == ProcessDataTypes.Alarm)
                {
                    ProcessDataControlViewModels.Add(new ProcessAlarmDataUiControlViewModel
                    {
                        Title = pData.Title
                    });
                }
                else if (pData.ProcessDataType == ProcessDataTypes.Value)
                {
                    ProcessDataControlViewModels.Add(new ProcessValueDataUiControlViewModel
                    {
                        Title = pData.Title
                    });
                }
                else
                {
                    throw new Exception();
                }
            }
        }

        /// <summary>
        /// Wraps a target-device read of all contained ids in a cyclic-update registration and
        /// sends it; each of the two messages gets its own GetInvokeId call.
        /// </summary>
        private void RegisterForDataUpdates()
        {
            var cyclicUpdateRequest = new GetControlDataRequest(GetInvokeId())
            {
                PageId = PageId,
                DataSource = DataSource.TargetDevice,
                ParameterIds = GetContainedParameterIds()
            };

            var registerCyclicUpdateRequest = new RegisterCyclicUpdateRequestMessage(GetInvokeId(), cyclicUpdateRequest);

            SendRequestMessages(new FdtList<DtmRequestMessage>
            {
                registerCyclicUpdateRequest
            });
        }

        /// <summary>
        /// Stopping first means a repeated page load replaces the timer instead of adding a second
        /// one. The callback runs on a thread-pool thread at once and then every 1000 ms, and it
        /// only queues the GUI-thread update.
        /// </summary>
        private void StartUiPeriodicRefresh()
        {
            StopCyclicUpdates();
            _timer = new System.Threading.Timer(state => UpdateProcessDataControlViewModels(), null, 0, 1000);
        }

        private void StopCyclicUpdates()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// Builds the error data shown by the hosting ObserveUiViewModel and records the error flag
        /// for the next control update.
        /// </summary>
        private void UpdateErrorData(ErrorConditionEventMessage msg)
        {
            // ErrorData is a value type, so default gives an instance whose fields can be set
            // directly; when the device is not in error, only IsInError is set.
            ErrorData errorData = default(ErrorData);
            errorData.IsInError = msg.IsInErrorState;
            if (msg.IsInErrorState)
            {
                _bErrorCondition = true;
                errorData.ErrorHeading = "Error";
                // A description containing "Invalid" selects the invalid-parameters icon and
                // message; any other error shows the connection-disturbed icon and message.
                if (msg.ErrorDescription.Contains("Invalid"))
                {
                    errorData.ErrorImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.Common.PriveLor;component/Resources/Images/FdtIcons/device failure.ico");
                    errorData.ErrorDescription = UserMessages.InvalidParameters_StoreOfflineData;
                }
                else
                {
                    errorData.ErrorImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.Common.PriveLor;component/Resources/Images/FdtIcons/DisconnectedDisturbed.ico");
                    errorData.ErrorDescription = UserMessages.OnlineUI_ConnectionDisturbed_Message;
                }
            }
            else
            {
                _bErrorCondition = false;
            }
            
            ((ObserveUiViewModel) DtmUiViewModel).UpdateErrorState(errorData);
        }

        /// <summary>
        /// Collects the source ids from the four updaters of every entry plus the configuration
        /// ids. Distinct drops repeats, so the configuration ids, which are added once per entry,
        /// appear only once.
        /// </summary>
        private IList<string> GetContainedParameterIds()
        {
            var containedParameters = new List<string>();
            foreach (var pData in _processDataUi)
            {
                containedParameters.AddRange(pData.MainValueUpdater.SourceParameterIds);
                containedParameters.AddRange(pData.DetailValueUpdater.SourceParameterIds);
                containedParameters.AddRange(pData.GaugeValueUpdater.SourceParameterIds);
                containedParameters.AddRange(pData.TrendDataUpdater.SourceParameterIds);
                containedParameters.AddRange(_resetTrendDataParameters);
            }

            return containedParameters.Distinct().ToList();
        }
    }
}
