/*
 * Holds the simulation state of a single data property shown on a slider. The constructor copies
 * the property's current value into SliderValue and keeps the property itself. Both commands route
 * into the same handler, which sets IsSimulationActive from the command parameter and then raises
 * SimulationStateChangedEvent with the new state. UpdateSimulationStatus lets the owner change the
 * state without raising that event, so it does not feed back into the command path.
 */
using System;
using System.Windows.Input;
using Telsarel.Core.DataAccess;
using Telsarel.Core.Shared;
using Telsarel.Core.Ui;

namespace Telsarel.Act20mFrqAoDtm.Dtm.Gui.ViewModels
{
    public class AnalogValueSimulationViewModel
        : CoreNotifyPropertyChanged
    {
        public AnalogValueSimulationViewModel(CoreDataProperty itemToBeSimulated)
        {
            SliderValue = itemToBeSimulated.Value;
            SimulatedDataProperty = itemToBeSimulated;

            // The enable and disable commands differ only by the parameter the binding passes. For
            // example, a parameter of "True" makes the handler set the state to true.
            EnableCommand = new RelayCommand(args => ExecuteSetSimulationState(args));
            DisableCommand = new RelayCommand(args => ExecuteSetSimulationState(args));
        }

        #region EventHandling

        private void ExecuteSetSimulationState(object parameter)
        {
            // Convert.ToBoolean accepts a bool or a string such as "true" or "False". A null
            // parameter gives false, and any other string throws FormatException.
            IsSimulationActive = Convert.ToBoolean(parameter);
            // The property is set before the event fires, so handlers that read IsSimulationActive
            // already see the new state.
            SimulationStateChangedEvent?.Invoke(this, IsSimulationActive);
        }

        #endregion EventHandling

        #region public methods

        public ICommand EnableCommand { get; }
        public ICommand DisableCommand { get; }
        public event EventHandler<bool> SimulationStateChangedEvent;

        #endregion public methods

        #region private member

        private bool _isSimulationActive = false;
        private CoreDataProperty _simulatedItem = null;
        private string _sliderValue;

        #endregion private member

        #region public properties

        public string SliderValue
        {
            get => _sliderValue;
            set => OnPropertyChanged(ref _sliderValue, value);
        }

        public bool IsSimulationActive
        {
            get => _isSimulationActive;
            set
            {
                OnPropertyChanged(ref _isSimulationActive, value);
            }
        }

        public CoreDataProperty SimulatedDataProperty
        {
            get => _simulatedItem;
            set => OnPropertyChanged(ref _simulatedItem, value);
        }

        #endregion public properties

        #region methods

        private bool CanEnableExecute(object parameter)
        {
            return (IsSimulationActive == false);
        }

        private bool CanDisableExecute(object parameter)
        {
            return (IsSimulationActive == true);
        }

        /// <summary>
        /// Changes the state with property-change notification only, and
        /// SimulationStateChangedEvent is not raised.
        /// </summary>
        public void UpdateSimulationStatus(bool simulationStatus)
        {
            IsSimulationActive = simulationStatus;
        }
        #endregion methods
    }
}
