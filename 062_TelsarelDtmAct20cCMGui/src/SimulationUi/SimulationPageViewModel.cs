/*
 * Holds the simulation page state: switches enabling analog-input, analog-output and relay
 * simulation, their values, and the slider bounds for the current ranges. Each public setter
 * stores its value and hands a complete snapshot of all six settings to an UpdateSender. The
 * sender was built with SendUpdateToBusinessLogicAsync as its callback, which sends the request
 * and shows a message box for a failed response. Update applies state coming from the business
 * logic by writing the backing fields directly, so it sends nothing back. StopUpdatesAsync cancels
 * pending sends and stops the sender before the page closes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Act20cCM.Gui.ObserveUi;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Common.TapApm.TapGui;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Act20cCM.Shared.Resources;

namespace Telsarel.Dtm.Act20cCM.Gui.SimulationUi
{
    public class SimulationPageViewModel : ViewModelElement
    {
        private readonly IUserInterfaceFunctionComponentAsync _component;
        private readonly UpdateSender<CmSimulationData> _updateSender;
        private readonly IDictionary<int, RangeInfo> _rangeInfoLookupAvg;
        private readonly IDictionary<int, RangeInfo> _rangeInfoLookupRms;
        private bool _isAnalogInputSimulationActive;
        private bool _isAnalogOutputSimulationActive;
        private bool _isRelaySimulationActive;
        private double _analogOutputForcingValue;
        private double _analogInputSimulationValue;
        private bool _relaySimulationValue;
        /// <summary>
        /// One token is shared by every send. It is cancelled once in StopUpdatesAsync and never
        /// replaced, so stopping is final for this instance.
        /// </summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        public SimulationPageViewModel(IUserInterfaceFunctionComponentAsync component)
        {
            _component = component;
            _updateSender = new UpdateSender<CmSimulationData>(SendUpdateToBusinessLogicAsync);
            // Both range tables are keyed by the device type id that the component reports.
            var deviceType = _component.GetDtmTypeInfo().DeviceTypeId;
            _rangeInfoLookupAvg = ObserveDefinitions.GetRangeInfoLookup(deviceType, true);
            _rangeInfoLookupRms = ObserveDefinitions.GetRangeInfoLookup(deviceType, false);
        }

        /// <summary>
        /// Every setter in this group sends even when the value is unchanged. Because the snapshot
        /// reads all six properties, toggling one switch also resends the current values of the
        /// others.
        /// </summary>
        public bool IsAnalogInputSimulationActive
        {
            get { return _isAnalogInputSimulationActive; }
            set
            {
                _isAnalogInputSimulationActive = value;
                SendUpdateToBusinessLogic();
                InvokePropertyChanged(nameof(IsAnalogInputSimulationActive));
            }
        }

        public double AnalogInputSimulationValue
        {
            get { return _analogInputSimulationValue; }
            set
            {
                _analogInputSimulationValue = value;
                SendUpdateToBusinessLogic();
                InvokePropertyChanged(nameof(AnalogInputSimulationValue));
            }
        }

        public double AnalogOutputForcingValue
        {
            get { return _analogOutputForcingValue; }
            set
            {
                _analogOutputForcingValue = value;
                SendUpdateToBusinessLogic();
                InvokePropertyChanged(nameof(AnalogOutputForcingValue));
            }
        }

        public bool IsAnalogOutputSimulationActive
        {
            get { return _isAnalogOutputSimulationActive; }
            set
            {
                _isAnalogOutputSimulationActive = value;
                SendUpdateToBusinessLogic();
                InvokePropertyChanged(nameof(IsAnalogOutputSimulationActive));
            }
        }

        public bool IsRelaySimulationActive
        {
            get { return _isRelaySimulationActive; }
            set
            {
                _isRelaySimulationActive = value;
                SendUpdateToBusinessLogic();
                InvokePropertyChanged(nameof(IsRelaySimulationActive));
            }
        }

        public bool RelaySimulationValue
        {
            get { return _relaySimulationValue; }
            set
            {
                _relaySimulationValue = value;
                SendUpdateToBusinessLogic();
                InvokePropertyChanged(nameof(RelaySimulationValue));
            }
        }

        public string AnalogOutputUnit { get; private set; }

        public int AnalogOutputMinSlider { get; private set; }

        public int AnalogOutputMaxSlider { get; private set; }

        public int AnalogInputMinSlider { get; private set; }

        public int AnalogInputMaxSlider { get; private set; }

        /// <summary>
        /// Applies simulation state received from the business logic. The switch leaves
        /// AnalogOutputUnit unchanged for any AoRange value it does not list.
        /// </summary>
        public void Update(SimulationData simulationData)
        {
            switch (simulationData.AoRange)
            {
                case AORanges.Voltage_0_5V:
                case AORanges.Voltage_1_5V:
                case AORanges.Voltage_2_10V:
                case AORanges.Voltage_0_10V:
                case AORanges.Voltage_m5_5V:
                case AORanges.Voltage_m10_10V:
                    AnalogOutputUnit = "V";
                    break;
                case AORanges.Current_0_20mA:
                case AORanges.Current_4_20mA:
                case AORanges.Current_m20_20mA:
                    AnalogOutputUnit = "mA";
                    break;
            }

            // The AoRange enum value is the table key. The (int) casts truncate toward zero, so a
            // bound of 2.5 becomes 2 and -2.5 becomes -2.
            var outputRangeInfo = ObserveDefinitions.OutputRangeInfoLookup[(int) simulationData.AoRange];
            AnalogOutputMaxSlider = (int) outputRangeInfo.RangeEnd;
            AnalogOutputMinSlider = (int) outputRangeInfo.RangeStart;

            // Only ArithmeticAverage uses the average table; every other measuring method uses the RMS
            // table.
            var inputRangeInfo = simulationData.AiMeasuringMethod == AIMeasuringMethods.ArithmeticAverage ? _rangeInfoLookupAvg[simulationData.AiRange] : _rangeInfoLookupRms[simulationData.AiRange];
            AnalogInputMaxSlider = (int) inputRangeInfo.RangeEnd;
            AnalogInputMinSlider = (int) inputRangeInfo.RangeStart;

            // Fields are set instead of properties so that loading this state does not trigger six
            // sends echoing it back.
            _isAnalogOutputSimulationActive = simulationData.CmSimulationData.AoSimulationActive;

            _isAnalogInputSimulationActive = simulationData.CmSimulationData.AiSimulationActive;
            _isRelaySimulationActive = simulationData.CmSimulationData.RelaySimulationActive;

            _analogInputSimulationValue = simulationData.CmSimulationData.AiSimulationValue;
            _analogOutputForcingValue = simulationData.CmSimulationData.AoSimulationValue;
            _relaySimulationValue = simulationData.CmSimulationData.RelaySimulationValue;

            // An empty property name is the PropertyChanged convention for "all properties
            // changed", refreshing the unit, the slider bounds and every switch at once.
            InvokePropertyChanged(string.Empty);
        }

        /// <summary>
        /// Builds the snapshot from the current property values; the sender decides when
        /// SendUpdateToBusinessLogicAsync is invoked with it.
        /// </summary>
        private void SendUpdateToBusinessLogic()
        {
            var cmSimulationData = new CmSimulationData
            {
                AiSimulationValue = AnalogInputSimulationValue,
                AoSimulationValue = AnalogOutputForcingValue,
                RelaySimulationValue = RelaySimulationValue,
                AiSimulationActive = IsAnalogInputSimulationActive,
                AoSimulationActive = IsAnalogOutputSimulationActive,
                RelaySimulationActive = IsRelaySimulationActive,
            };

            _updateSender.Update(cmSimulationData);
        }

        async Task SendUpdateToBusinessLogicAsync(CmSimulationData cmSimulationData)
        {
            try 
                {
                // The request carries the function's InvokeId with the snapshot. It is cancelled
                // through _cts when the page stops, and the resulting OperationCanceledException
                // is expected during close, so it is not logged.
                var response =
                    await _component.DtmUiMessaging.SendMessageAsync(new SimulationFunctionRequest(_component.Function.InvokeId, cmSimulationData), null, _cts.Token);

                // A response of another type throws InvalidCastException here, which the general
                // catch below logs.
                var simulationFunctionResponse = (SimulationFunctionResponse)response;

                // A rejected update is shown to the user with the response's error text. The local
                // values stay as the user set them.
                if (!simulationFunctionResponse.Success)
                {
                    _component.FrameUi.ShowMessageBox(
                        simulationFunctionResponse.ErrorMessage,
                        CmGuiResourceStrings.Simulation_Header);
                }
            }
            catch (OperationCanceledException)
            {
                //ignored
            }
            catch (Exception exception)
            {
                // Communication errors...
                _component.Logger.LogError(this, exception,
                    "Exception occured while sending simulation update to business logic.");
            }            
        }

        public Task StopUpdatesAsync()
        {
            // Cancelling first aborts an in-flight SendMessageAsync. Callers await the sender's
            // returned task before going on with closing.
            _cts.Cancel();
            return _updateSender.StopAsync();
        }
    }
}
