/*
 * Keeps one radio control view model for each diagnosis parameter and converts between its
 * selected status name and the state held by the base class. Raw device values come in through
 * Update, which refreshes every control and clears its Modified flag. User edits raise
 * PropertyChanged, which marks a control Modified when it differs from the stored state and then
 * raises UpdateStateEvent. ApplyChanges writes the selections back. Callers set IsUpdateFromDtm
 * while pushing device values; otherwise each refreshed value is handled as a user edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Act20cParameterUI.Controls.TableControl;
using Act20cParameterUI.DtmIntegration;
using Act20cParameterUI.UiDiagnosis;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI.UiParameter
{
    [ComVisible(false)]
    class ParameterUiViewModel : DiagnosisViewModel
    {
        internal event EventHandler UpdateStateEvent;

        /// <summary>
        /// Holds one entry per DiagnosisParameter enum value, all added once in the constructor.
        /// </summary>
        internal Dictionary<DiagnosisParameter, MultiRadioControlViewModel> ViewModelMap { get; private set; }

        public bool IsUpdateFromDtm { get; set; }

        internal ParameterUiViewModel(TextResources textResources) : base(textResources)
        {
            ViewModelMap = new Dictionary<DiagnosisParameter, MultiRadioControlViewModel>();
            InitializeRadioControlViewModels();
        }

        internal void ApplyChanges()
        {
            foreach (KeyValuePair<DiagnosisParameter, MultiRadioControlViewModel> pair in ViewModelMap)
            {
                // Value holds a DeviceStatus name, and Enum.Parse throws if it is not one.
                DeviceStatus state = (DeviceStatus) Enum.Parse(typeof(DeviceStatus), pair.Value.Value);
                SetDiagnosisParameterState(pair.Key, state);
                // The stored state now matches the selection, so the edit mark is cleared.
                pair.Value.Modified = false;
            }
        }

        internal void Update(ushort failure, ushort checkFunction, ushort maintenanceRequired, ushort outOfSpecification)
        {
            // The base class gets the raw values first, so the reads below return the new states.
            SetNewRawValues(failure, checkFunction, maintenanceRequired, outOfSpecification);

            foreach (KeyValuePair<DiagnosisParameter, MultiRadioControlViewModel> pair in ViewModelMap)
            {
                pair.Value.Value = Enum.GetName(typeof(DeviceStatus), GetDiagnosisParameterState(pair.Key));
                pair.Value.Modified = false;
            }
        }

        internal void UpdateAvailability(bool isAvailable)
        {
            foreach (KeyValuePair<DiagnosisParameter, MultiRadioControlViewModel> pair in ViewModelMap)
            {
                pair.Value.Available = isAvailable;
                pair.Value.ReadOnly = !isAvailable;
            }
        }

        protected void SetDiagnosisParameterState(DiagnosisParameter parameter, DeviceStatus newState)
        {
            // Good and None count as one choice: choosing Good stores None.
            if (newState == DeviceStatus.Good)
            {
                newState = DeviceStatus.None;
            }

            SetStateInternal(parameter, newState);
        }

        protected DeviceStatus GetDiagnosisParameterState(DiagnosisParameter parameter)
        {
            DeviceStatus state = GetNamurStateInternal(parameter);

            // Mirrors the mapping in SetDiagnosisParameterState, so a stored Good shows as None
            // and compares equal to a None selection.
            if (state == DeviceStatus.Good)
            {
                state = DeviceStatus.None;
            }

            return state;
        }

        private void OnUpdateStateEvent()
        {
            // The local copy keeps the null check and the call on the same delegate if a handler
            // unsubscribes in between.
            EventHandler handler = UpdateStateEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void HandleControlPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Values pushed from the device are not user edits, so they are neither compared nor
            // reported.
            if (IsUpdateFromDtm)
            {
                return;
            }

            // Value changed
            if (args.PropertyName == "Value")
            {
                ParameterControlViewModel parameterControlViewModel = sender as ParameterControlViewModel;
                if (parameterControlViewModel != null)
                {
                    OnControlValueChanged(parameterControlViewModel);
                }
            }
        }

        private void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
        {
            MultiRadioControlViewModel viewModel = parameterControlViewModel as MultiRadioControlViewModel;

            if (viewModel != null)
            {
                // Tag holds the parameter's enum name, set at creation, so this parse recovers the
                // map key.
                DiagnosisParameter parameter = (DiagnosisParameter) Enum.Parse(typeof(DiagnosisParameter), viewModel.Tag);
                DeviceStatus newState = (DeviceStatus) Enum.Parse(typeof(DeviceStatus), viewModel.Value);

                // For example, stored None and selected None leaves Modified false, while a
                // selection that differs from the stored state sets it true.
                viewModel.Modified = GetDiagnosisParameterState(parameter) != newState;
            }

            // Raised for any ParameterControlViewModel sender, even one that is not a radio
            // control.
            OnUpdateStateEvent();
        }

        private void InitializeRadioControlViewModels()
        {
            foreach (DiagnosisParameter parameter in Enum.GetValues(typeof(DiagnosisParameter)))
            {
                MultiRadioControlViewModel viewModel = new MultiRadioControlViewModel
                {
                    Tag = Enum.GetName(typeof(DiagnosisParameter), parameter),
                    Label = GetParameterText(parameter)
                };
                viewModel.PropertyChanged += HandleControlPropertyChanged;
                viewModel.Tooltip = GetTooltipText(parameter);

                ViewModelMap.Add(parameter, viewModel);
            }
        }
    }
}
