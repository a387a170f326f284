/*
 * Simulates two device alarms from a page of the simulation UI. Each alarm has an active flag, a
 * selected state and its own three-byte message whose first two bytes are fixed and whose last
 * byte is rewritten before every send. Start and stop commands toggle the active flag. While an
 * alarm is active, starting it or changing its state sends the message for that state, and
 * stopping it sends the exit value. Every message goes out as a TorteVoSpecificFunctionRequest
 * through SendRequestMessages, and HandleResponse reacts only to error responses, by showing a
 * message box.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.TorteVo.Shared.Definitions;
using Telsarel.Dtm.TorteVo.Shared.Messages;

namespace Telsarel.Dtm.TorteVo.Gui.Simulation
{
    public class SimulationPageViewModel : PageViewModel
    {
        private bool _alarm1SimulationActive;
        private bool _alarm2SimulationActive;
        private Shared.Definitions.Definitions.AlarmStates _alarm1State;
        private byte[] _alarm1SimulationMessage;
        private Shared.Definitions.Definitions.AlarmStates _alarm2State;
        private byte[] _alarm2SimulationMessage;
        public SimulationPageViewModel(DataSource dataSource)
        {
            DataSource = dataSource;

            // This runs before the message arrays are created. It works only because both active
            // flags are still false, so the state setters send nothing.
            InitializeAlarmStates();

            InitializeButton();

            InitializeSimulationMessage();
        }

        public bool Alarm1SimulationActive
        {
            get => _alarm1SimulationActive;
            set
            {
                _alarm1SimulationActive = value;
                InvokePropertyChanged(nameof(Alarm1SimulationActive));
            }
        }

        public MyCommand Alarm1SimulationStart { get; private set; }

        public MyCommand Alarm1SimulationStop { get; private set; }

        public Shared.Definitions.Definitions.AlarmStates Alarm1State
        {
            get => _alarm1State;
            set
            {
                _alarm1State = value;
                InvokePropertyChanged(nameof(Alarm1State));

                // Changing the state while the simulation is active sends a request at once. While
                // inactive, only the stored value changes, and it is sent on the next start.
                SetAlarm1SimulationState(_alarm1State);
            }
        }

        public bool Alarm2SimulationActive
        {
            get => _alarm2SimulationActive;
            set
            {
                _alarm2SimulationActive = value;
                InvokePropertyChanged(nameof(Alarm2SimulationActive));
            }
        }

        public MyCommand Alarm2SimulationStart { get; private set; }

        public MyCommand Alarm2SimulationStop { get; private set; }

        public Shared.Definitions.Definitions.AlarmStates Alarm2State
        {
            get => _alarm2State;
            set
            {
                _alarm2State = value;
                InvokePropertyChanged(nameof(Alarm2State));

                SetAlarm2SimulationState(_alarm2State);
            }
        }

        /// <summary>
        /// Stored from the constructor argument.
        /// </summary>
        protected readonly DataSource DataSource;

        public void ExitAlarm1Simulation()
        {
            // The same array is reused for every alarm 1 request, so this write replaces whatever
            // state value the last send left in the third byte.
            _alarm1SimulationMessage[2] = 8;
            var request = new TorteVoSpecificFunctionRequest(DtmUiViewModel.InvokeId) { Data = _alarm1SimulationMessage };
            SendRequestMessages(new FdtList<DtmRequestMessage>() { request }, HandleResponse);
        }

        public void ExitAlarm2Simulation()
        {
            // Follows the same pattern as alarm 1, with alarm 2's own array and exit value.
            _alarm2SimulationMessage[2] = 128;
            var request = new TorteVoSpecificFunctionRequest(DtmUiViewModel.InvokeId) { Data = _alarm2SimulationMessage };
            SendRequestMessages(new FdtList<DtmRequestMessage>() { request }, HandleResponse);
        }

        private void Alarm1Simulation(object parameter)
        {
            // Both the start and stop commands call this method, so the parameter text decides.
            // "START" activates the alarm and sends its current state, and any other
            // SimulationStates member name deactivates it and sends the exit message. Text that is
            // not a member name makes Enum.Parse throw.
            if ((Shared.Definitions.Definitions.SimulationStates)Enum.Parse(typeof(Shared.Definitions.Definitions.SimulationStates), parameter.ToString()) == Shared.Definitions.Definitions.SimulationStates.START)
            {
                Alarm1SimulationActive = true;
                // Sends the state already chosen, so a state picked before starting takes effect
                // on start.
                SetAlarm1SimulationState(Alarm1State);
            }
            else
            {
                // The flag is cleared before the exit request is sent, because
                // ExitAlarm1Simulation itself does not check it.
                Alarm1SimulationActive = false;

                ExitAlarm1Simulation();
            }
        }

        private void Alarm2Simulation(object parameter)
        {
            if ((Shared.Definitions.Definitions.SimulationStates)Enum.Parse(typeof(Shared.Definitions.Definitions.SimulationStates), parameter.ToString()) == Shared.Definitions.Definitions.SimulationStates.START)
            {
                Alarm2SimulationActive = true;
                SetAlarm2SimulationState(Alarm2State);
            }
            else
            {
                Alarm2SimulationActive = false;

                ExitAlarm2Simulation();
            }
        }

        /// <summary>
        /// Non-error responses are ignored. For each ErrorResponse a message box is queued in its
        /// own DTM operation, and a "Could not connect" description is replaced by the shared
        /// connection-issues text. Any exception in this loop is caught and dropped, so nothing
        /// reaches the caller.
        /// </summary>
        private void HandleResponse(IEnumerable<DtmResponseMessage> responseMessages)
        {
            try
            {
                foreach (var response in responseMessages)
                {
                    if (response is ErrorResponse)
                    {
                        var errorResponse = response as ErrorResponse;
                        string errorMessage;
                        if (errorResponse.ErrorDescription.Contains("Could not connect"))
                        {
                            errorMessage = Shared.Resources.InstructionAndOtherMessages.ErrorMessage_ConnectionIssues;
                        }
                        else
                        {
                            errorMessage = errorResponse.ErrorDescription;
                        }

                        // The message box is shown inside a DTM operation rather than directly,
                        // with errorMessage captured separately for each response.
                        var operation = new DtmOperation("operation name",
                            context =>
                            {
                                DtmUiViewModel.UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(
                                errorMessage,
                                Telsarel.Dtm.TorteVo.Shared.Resources.InstructionAndOtherMessages.ErrorMessageBoxCaption,
                                MessageBoxButton.OK);
                            });

                        DtmUiViewModel.UserInterfaceFunctionComponent.DtmOperation.Start(operation);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        private void InitializeAlarmStates()
        {
            Alarm1State = Shared.Definitions.Definitions.AlarmStates.OFF;
            Alarm2State = Shared.Definitions.Definitions.AlarmStates.OFF;
        }
        private void InitializeButton()
        {
            // Start and stop share one handler per alarm, so each command's parameter must carry
            // the wanted SimulationStates name.
            Alarm1SimulationStart = new MyCommand(Alarm1Simulation, () => true);

            Alarm1SimulationStop = new MyCommand(Alarm1Simulation, () => true);

            Alarm2SimulationStart = new MyCommand(Alarm2Simulation, () => true);

            Alarm2SimulationStop = new MyCommand(Alarm2Simulation, () => true);
        }
        private void InitializeSimulationMessage()
        {
            // Both messages are three bytes long with the same first two bytes. The third byte
            // stays zero until a state or exit value is written.
            _alarm1SimulationMessage = new byte[3];
            _alarm2SimulationMessage = new byte[3];
            _alarm1SimulationMessage[0] = 0x46;
            _alarm1SimulationMessage[1] = 0x11;
            _alarm2SimulationMessage[0] = 0x46;
            _alarm2SimulationMessage[1] = 0x11;
        }
        private void SetAlarm1SimulationState(Shared.Definitions.Definitions.AlarmStates alarmState)
        {
            // Nothing is sent while the alarm is inactive, although the property setter still
            // stores the selected state.
            if (Alarm1SimulationActive)
            {
                // OFF selects one third-byte value, and every other AlarmStates member shares the
                // second one.
                if (alarmState == Shared.Definitions.Definitions.AlarmStates.OFF)
                {
                    _alarm1SimulationMessage[2] = 0x0D;
                }
                else
                {
                    _alarm1SimulationMessage[2] = 0x0E;
                }

                var request = new TorteVoSpecificFunctionRequest(DtmUiViewModel.InvokeId) { Data = _alarm1SimulationMessage };
                SendRequestMessages(new FdtList<DtmRequestMessage>() { request }, HandleResponse);
            }
        }

        private void SetAlarm2SimulationState(Shared.Definitions.Definitions.AlarmStates alarmState)
        {
            // Uses the same logic as alarm 1, with alarm 2's own array and third-byte values.
            if (Alarm2SimulationActive)
            {
                if (alarmState == Shared.Definitions.Definitions.AlarmStates.OFF)
                {
                    _alarm2SimulationMessage[2] = 0xD0;
                }
                else
                {
                    _alarm2SimulationMessage[2] = 0xE0;
                }

                var request = new TorteVoSpecificFunctionRequest(DtmUiViewModel.InvokeId) { Data = _alarm2SimulationMessage };
                SendRequestMessages(new FdtList<DtmRequestMessage>() { request }, HandleResponse);
            }
        }
    }
}
