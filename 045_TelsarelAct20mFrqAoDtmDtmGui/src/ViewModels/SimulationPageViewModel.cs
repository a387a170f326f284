/*
 * Drives a device simulation page that keeps its parameter values in step with the device and lets
 * the user switch simulation for one value at a time. Initialize reads the data, makes one child
 * view model for each visible property flagged for simulation, and starts a timer that calls
 * RefreshPage on each tick. RefreshPage re-reads either every data item or only the observable
 * ones, then updates the children on the user interface thread. When a child is toggled,
 * SimulationStateChanged writes the matching enum index into the "SimulationConfiguration"
 * property. Device events set a flag that forces a full read on the next refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Core.Ui.ViewModels;

namespace Telsarel.Act20mFrqAoDtm.Dtm.Gui.ViewModels
{
    public class SimulationPageViewModel : CoreViewModel, IDisposable
    {
        private ICoreDataContext _dataContext;
        private Timer _timer;

        private Filter _dataSetFilter;
        /// <summary>
        /// Set by device-modified or dataset-stored events. It is cleared in
        /// UpdateSimulationViewModels only after a read that used Filter.DataItems.
        /// </summary>
        private bool _readAllData = false;

        private bool _isSimulationActive;

        public CoreDataProperty SimulationTimeOutParameterDataItem { get; set; }

        public ObservableCollection<AnalogValueSimulationViewModel> SimulationViewModels { get; }

        public SimulationPageViewModel(ICoreParameterData data)
            : base(data)
        {
            // Initialize Simulation View Models
            SimulationViewModels = new ObservableCollection<AnalogValueSimulationViewModel>();

            // Remove default action buttons
            this.CustomActionButtons.Clear();

            // First throws InvalidOperationException if no Apply button is present, so the base
            // class must supply one.
            this.StandardActionButtons.Remove(this.StandardActionButtons.First(b => b.ActionId == StandardActionId.Apply));

            // Find necessary parameter data items
            this.SimulationTimeOutParameterDataItem = ((ICoreParameterData)this.Data).CoreDataProperties.Where(cdp => cdp.Key == "SimulationTimeOut").First().Value;
        }

        public override void Initialize()
        {
            ShowPageBusyMessage = true;
            this.IsPageBusy = true;

            // Initialize
            _dataContext = new CoreDataContext(this.UserInterfaceFunctionComponent);
            // The first read always covers all data items, so every property has a value before
            // the children are built.
            _dataSetFilter = Filter.DataItems;

            this.ReadActiveDeviceType();

            ReadData();

            // Used below as the timer interval, which System.Timers.Timer treats as milliseconds.
            uint observeDelay = ((ICoreParameterData)this.Data).DataModel.ObserveDelay;

            // Initialize analog simulation view models
            (this.Data as ICoreParameterData).CoreDataProperties.ForEach(p =>
            {
                if (p.Value.DataItem.Visible == true && p.Value.DataItem.SimulationValue == true)
                {
                    AnalogValueSimulationViewModel avm = new AnalogValueSimulationViewModel(p.Value);
                    avm.SimulationStateChangedEvent += this.SimulationStateChanged;
                    this.SimulationViewModels.Add(avm);
                }
            });

            // Sets IsSimulationActive and each child's status from the values just read, before
            // the first timer tick.
            UpdateSimulationViewModels();

            this.IsPageBusy = false;
            ShowPageBusyMessage = false;
            // The timer is created only here, so it runs only after the page has finished loading.
            _timer = new Timer(observeDelay);
            _timer.Elapsed += TimerOnElapsed;
            _timer.Start();
        }

        public override void RefreshPage()
        {
            Logger.Info("Refreshing page", "RefreshPage");

            this.UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                // A full read is forced when an event asked for one or when the last read returned
                // no details (all properties uncertain). For example, after ModifiedInDeviceTopic
                // the filter becomes DataItems, and UpdateSimulationViewModels then clears the
                // flag.
                if (_readAllData || (this.Data as ICoreParameterData).CoreDataProperties.Values.Any(p => p.IsUncertain))
                {
                    _dataSetFilter = Filter.DataItems;
                    ReadData();
                }
                else
                {
                    // The filter is switched to Observe even when nothing is read. WriteData also
                    // uses this field, so later writes use the filter chosen here.
                    _dataSetFilter = Filter.Observe;
                    if (IsSimulationActive)
                    {
                        // ConnectionState is online, read only observable (dynamic) data items
                        ReadData();
                    }
                }
            }, null, null, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.Background, "Simulation", "RefreshPage")
            .ContinueWith((operation, previousOperation) =>
            {
                // The continuation runs on the user interface thread and skips child updates once
                // the page is closing.
                if (!IsClosing)
                {
                    UpdateSimulationViewModels();

                    this.RefreshActionButtonDisplay();
                }
            }, DtmOperationThreadType.UserInterface);
        }

        ~SimulationPageViewModel()
        {
            // Dispose(false) releases nothing, because the timer is handled only when disposing is
            // true.
            Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Close();
                _timer.Dispose();
            }
        }

        public override void ReadData()
        {
            // Reads through the data context with the current filter before switching to the user
            // interface thread.
            var parameterData = _dataContext.ReadData(_dataSetFilter, this.Data) as ICoreParameterDataIdValue;
            var pd = this.Data as ICoreParameterData;

            // Synchronous on the user interface thread, and Wait blocks the caller until the
            // values are applied.
            this.UserInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                if (parameterData.ParameterDetails != null)
                {
                    foreach (KeyValuePair<string, string> parameter in parameterData.ParameterDetails)
                    {
                        // Every key the device returns must exist among the properties, otherwise
                        // First throws.
                        pd.CoreDataProperties.First(p => p.Key == parameter.Key).Value.SetInternalValue(parameter.Value);
                    }

                    // All properties are marked certain, including ones the Observe filter did not
                    // read.
                    pd.CoreDataProperties.Values.ForEach(p => { p.IsUncertain = false; });
                }
                else
                {
                    // No details means the read failed. Marking everything uncertain makes the
                    // next RefreshPage do a full read.
                    pd.CoreDataProperties.Values.ForEach(p => { p.IsUncertain = true; });
                }

                // Accepting changes keeps the values just read from counting as user edits.
                this.Data.AcceptChanges();
            }, null, null, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.UserInterface, "Simulation", "ReadData")
                .Wait();
        }

        public override bool WriteData()
        {
            return _dataContext.WriteData(_dataSetFilter, this.Data);
        }

        public void UpdateSimulationViewModels()
        {
            var simConfigurationValue = (this.Data as ICoreParameterData).CoreDataProperties.Where(cdp => cdp.Key == "SimulationConfiguration").First().Value;

            // The existing comment below gives the meaning of these two enum values; any other
            // value means simulation is off.
            if (simConfigurationValue.Value == "2" || simConfigurationValue.Value == "4")
            {
                // This means, simulation is enabled either with/without real values
                this.IsSimulationActive = true;
            }
            else
            {
                this.IsSimulationActive = false;
            }

            this.SimulationViewModels.ForEach(vm =>
            {
                // A child is active only when the configuration's display text equals its data
                // item name.
                var isSimulationActive = (simConfigurationValue.ValueDisplay == vm.SimulatedDataProperty.DataItem.Name);

                vm.UpdateSimulationStatus(isSimulationActive);
            });

            // The flag is cleared only after a full read. An Observe-only refresh leaves a pending
            // full-read request in place.
            if (_dataSetFilter == Filter.DataItems)
            {
                _readAllData = false;
            }
        }

        public override void DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            Logger.Info($"DtmSpecificEventOccured: {String.Join(",", eventMessages.Cast<CoreDtmEventMessage>().Select(e => e.Topic.Id))}", "DtmSpecificEventOccured");

            foreach (CoreDtmEventMessage em in eventMessages.Cast<CoreDtmEventMessage>())
            {
                if (UiTopics.ConnectionDisturbTopic.Id == em.Topic.Id)
                {
                    // A disturbed connection counts as connected but marks the page as faulted.
                    this.IsConnected = true;
                    this.IsPageFault = true;
                }
                else if (UiTopics.ConnectionOnlineTopic.Id == em.Topic.Id)
                {
                    this.IsConnected = true;
                    this.IsPageFault = false;
                }
                else if (UiTopics.ConnectionOfflineTopic.Id == em.Topic.Id)
                {
                    this.IsConnected = false;
                    this.IsPageFault = true;
                    // Going offline also asks the hosting function to close the page.
                    this.UserInterfaceFunctionComponent.Function.SendCloseRequest();
                }
                else if (UiTopics.ModifiedInDeviceTopic.Id == em.Topic.Id || UiTopics.DatasetStoredToDeviceTopic.Id == em.Topic.Id)
                {
                    // Only sets the flag; the next timer-driven RefreshPage does the actual full
                    // read.
                    _readAllData = true;
                }
            }
        }

        public bool IsSimulationActive
        {
            get
            {
                return _isSimulationActive;
            }
            set
            {
                this.OnPropertyChanged(ref _isSimulationActive, value);
            }
        }

        private void SimulationStateChanged(object vm, bool parameter)
        {
            AnalogValueSimulationViewModel analogSimulationVm = vm as AnalogValueSimulationViewModel;
            var simulationConfigurationEnumData = (this.Data as ICoreParameterData).CoreDataProperties.Where(cdp => cdp.Key == "SimulationConfiguration").First();
            // Switching off writes index "0".
            var newSimulationConfigurationEnumValue = "0";

            if (parameter)
            {
                // Uses the index of the enum entry whose label equals the toggled child's data
                // item name.
                newSimulationConfigurationEnumValue = simulationConfigurationEnumData.Value.EnumInfo.CoreEnumEntries.Where(e => e.Label == analogSimulationVm.SimulatedDataProperty.DataItem.Name).FirstOrDefault().Index;
            }

            simulationConfigurationEnumData.Value.Value = newSimulationConfigurationEnumValue;

            // Changes are accepted and IsSimulationActive is updated only when the write succeeds.
            // On failure the property keeps the new value without accepting it.
            if (WriteData())
            {
                this.Data.AcceptChanges();

                this.IsSimulationActive = parameter;
            }
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            if (!this.IsClosing && !this.IsClosed)
            {
                // Stopping the timer keeps ticks from overlapping while RefreshPage queues its
                // background operation.
                _timer.Stop();
                RefreshPage();
                _timer.Start();
            }
        }

        private static readonly ICoreLogger Logger = LogManager<SimulationPageViewModel>.GetLogger();
    }
}
