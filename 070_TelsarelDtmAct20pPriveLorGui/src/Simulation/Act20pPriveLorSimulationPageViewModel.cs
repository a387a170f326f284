/*
 * Drives the simulation page, where alarm simulation and analog-output simulation each have start
 * and stop commands. Every request sends the same 6-byte vendor-specific message, built once and
 * then changed in place. Alarm start and stop rewrite byte 2, and analog start and stop rewrite
 * byte 3, so each request carries whatever the other simulation last left there. While alarm
 * simulation is active, changing AlarmState resends the alarm message through a handler the class
 * attaches to its own PropertyChanged event. Error responses and error-condition events become
 * ErrorData and are passed to the owning simulation UI view model.
 */
using Fdt;
using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using Telsarel.Dtm.Act20pPriveLor.Shared.Messages;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Resources;
using Definitions = Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Definitions;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Simulation
{
    public class Act20pPriveLorSimulationPageViewModel : PageViewModel
    {
        private bool _alarmSimulationActive;
        /// <summary>
        /// Chooses between the set (On) and reset byte for an alarm request; it starts as On.
        /// </summary>
        private Definitions.OnOffStates _alarmState;
        private bool _analogOutputSimulationActive;
        /// <summary>
        /// A single array shared by all requests; Data on each request is set to this same array,
        /// not to a new one.
        /// </summary>
        private byte[] _controlOutputMessage;

        /// <summary>
        /// AlarmState is set before the message exists and before OnPropertyChanged is attached, so
        /// the initial On value sends nothing. AlarmSimulationActive is also still false at that
        /// point.
        /// </summary>
        public Act20pPriveLorSimulationPageViewModel()
        {
            InitializeAlarmState();
            InitializeButton();
            InitializeSimulationMessage();
            PropertyChanged += OnPropertyChanged;
        }

        public bool AlarmSimulationActive
        {
            get { return _alarmSimulationActive; }
            set
            {
                _alarmSimulationActive = value;
                InvokePropertyChanged("AlarmSimulationActive");
            }
        }

        public bool AnalogOutputSimulationActive
        {
            get { return _analogOutputSimulationActive; }
            set
            {
                _analogOutputSimulationActive = value;
                InvokePropertyChanged("AnalogOutputSimulationActive");
            }
        }

        public Definitions.OnOffStates AlarmState
        {
            get { return _alarmState; }
            set
            {
                _alarmState = value;
                InvokePropertyChanged("AlarmState");
            }
        }

        /// <summary>
        /// Each start/stop pair shares one handler; the command parameter's text, parsed as a
        /// SimulationStates name, decides whether it starts or stops.
        /// </summary>
        public Command AlarmSimulationStart { get; private set; }
        public Command AlarmSimulationStop { get; private set; }
        public Command AnalogOutputSimulationStart { get; private set; }
        public Command AnalogOutputSimulationStop { get; private set; }

        /// <summary>
        /// Only AlarmState is acted on. SetAlarmSimulationState sends only while alarm simulation
        /// is active, so changing the state while inactive just stores it.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            var propertyName = propertyChangedEventArgs.PropertyName;
            switch (propertyName)
            {
                case "AlarmState":
                    SetAlarmSimulationState(_alarmState);
                    break;
            }
        }

        private void InitializeButton()
        {
            AlarmSimulationStart = new Command(AlarmSimulation);
            AlarmSimulationStop = new Command(AlarmSimulation);
            AnalogOutputSimulationStart = new Command(AnalogOutputSimulation);
            AnalogOutputSimulationStop = new Command(AnalogOutputSimulation);
        }

        private void InitializeAlarmState()
        {
            AlarmState = Definitions.OnOffStates.On;
        }

        /// <summary>
        /// Enum.Parse throws ArgumentException for text that names no SimulationStates member. A
        /// null parameter throws on ToString. Any value that parses but is not START takes the stop
        /// path.
        /// </summary>
        private void AlarmSimulation(object parameter)
        {
            var parsedTo = (Definitions.SimulationStates) Enum.Parse(typeof (Definitions.SimulationStates), parameter.ToString());
            if (parsedTo == Definitions.SimulationStates.START)
            {
                // The active flag must be set before the call below, because
                // SetAlarmSimulationState does nothing while the flag is false.
                AlarmSimulationActive = true;
                // Sends the currently chosen state right away, so starting with AlarmState Off
                // sends the reset byte 0x1E.
                SetAlarmSimulationState(AlarmState);
            }
            else
            {
                AlarmSimulationActive = false;
                ExitAlarmSimulation();
            }
        }

        private void AnalogOutputSimulation(object parameter)
        {
            var parsedTo = (Definitions.SimulationStates)Enum.Parse(typeof(Definitions.SimulationStates), parameter.ToString());
            if (parsedTo == Definitions.SimulationStates.START)
            {
                // Start always sends with byte 3 set to 0x9; no state is read to choose between
                // values.
                AnalogOutputSimulationActive = true;
                ToggleAnalogOutput();
            }
            else
            {
                AnalogOutputSimulationActive = false;
                ExitAnalogOutputSimulation();
            }
        }

        /// <summary>
        /// Byte 2 starts at 0x18 and byte 3 at 0x8. Later calls overwrite only these two bytes, and
        /// bytes 0, 1, 4 and 5 are never changed after this. For example, after an analog start
        /// (byte 3 = 0x9), an alarm start sends 0x46 0x11 0x1D 0x9 0x0 0x0.
        /// </summary>
        private void InitializeSimulationMessage()
        {
            _controlOutputMessage = new byte[6];
            _controlOutputMessage[0] = 0x46; // V8: vendor specific function
            _controlOutputMessage[1] = 0x11; // U8 ID
            _controlOutputMessage[2] = 0x18; // Set controller out
            _controlOutputMessage[3] = 0x8; // Digital Controller out
            _controlOutputMessage[4] = 0x0; // param currently not used 
            _controlOutputMessage[5] = 0x0; // param currently not used 
        }

        /// <summary>
        /// Picks 0x1D for On and 0x1E for any other state, writes it into byte 2, and sends the
        /// message. Byte 3 is left as the analog path last set it.
        /// </summary>
        private void SetAlarmSimulationState(Definitions.OnOffStates alarmState)
        {
            if (AlarmSimulationActive)
            {
                if (alarmState == Definitions.OnOffStates.On) 
                {
                    _controlOutputMessage[2] = 0x1D; // set controller out
                }
                else
                {
                    _controlOutputMessage[2] = 0x1E; // reset controller out
                }
                var simulationAlarm = new Act20pPriveLorSpecificFunctionRequest(DtmUiViewModel.InvokeId)
                {
                    Data = _controlOutputMessage
                };
                // The reply goes to HandleResponse, which reacts only to ErrorResponse messages.
                SendRequestMessages(new FdtList<DtmRequestMessage> { simulationAlarm }, HandleResponse);
            }
        }

        /// <summary>
        /// Changes only byte 3. Byte 2 keeps its last alarm value: 0x18 initially or after an alarm
        /// stop, or 0x1D/0x1E while alarm simulation runs.
        /// </summary>
        private void ToggleAnalogOutput()
        {
            _controlOutputMessage[3] = 0x9; // type analog controller output
            var analogOutputMessage = new Act20pPriveLorSpecificFunctionRequest(DtmUiViewModel.InvokeId)
            {
                Data = _controlOutputMessage
            };
            SendRequestMessages(new FdtList<DtmRequestMessage> { analogOutputMessage }, HandleResponse);
        }

        public void ExitAlarmSimulation()
        {
            // Puts byte 2 back to the value it had after initialization; byte 3 is left as it is.
            _controlOutputMessage[2] = 0x18; // controller out set
            var exitSimulationMessage = new Act20pPriveLorSpecificFunctionRequest(DtmUiViewModel.InvokeId)
            {
                Data = _controlOutputMessage
            };

            SendRequestMessages(new FdtList<DtmRequestMessage> { exitSimulationMessage }, HandleResponse);
        }

        public void ExitAnalogOutputSimulation()
        {
            // Puts byte 3 back to its initial value 0x8; byte 2 is left as it is.
            _controlOutputMessage[3] = 0x8; // type of digital controller output
            var exitSimulationMessage = new Act20pPriveLorSpecificFunctionRequest(DtmUiViewModel.InvokeId)
            {
                Data = _controlOutputMessage
            };

            SendRequestMessages(new FdtList<DtmRequestMessage> { exitSimulationMessage }, HandleResponse);
        }
        /// <summary>
        /// Only ErrorConditionEventMessage entries are handled; every other event type in the list
        /// is skipped without effect.
        /// </summary>
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventmessages)
        {
            foreach (DtmEventMessage message in eventmessages)
            {
                if (message is ErrorConditionEventMessage)
                {
                    var errorConditionEventMessage = (ErrorConditionEventMessage)message;
                    UpdateErrorData(errorConditionEventMessage);
                    continue;
                }
            }
        }
        private void UpdateErrorData(ErrorConditionEventMessage msg)
        {
            var errorData = new ErrorData
            {
                ErrorDescription = msg.ErrorDescription,
                IsInError = msg.IsInErrorState
            };
            UpdateErrorState(errorData);
        }
        /// <summary>
        /// In error, the heading is set to "Error". The icon and localized text depend on whether
        /// the description contains "Invalid", a case-sensitive match. Any other text, such as
        /// "Timeout", counts as a disturbed connection. A null description in an error throws on
        /// Contains. Data that is not in error is passed on unchanged.
        /// </summary>
        private void UpdateErrorState(ErrorData errorData)
        {
            if (errorData.IsInError)
            {
                errorData.ErrorHeading = "Error";
                if (errorData.ErrorDescription.Contains("Invalid"))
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
            ((Act20pPriveLorSimulationUiViewModel)DtmUiViewModel).UpdateErrorState(errorData);
        }
        /// <summary>
        /// Each ErrorResponse is reported as an error with its description. Any exception in this
        /// loop, including one from UpdateErrorState, is logged under "ProcessMessages" and not
        /// rethrown.
        /// </summary>
        private void HandleResponse(IEnumerable<DtmResponseMessage> responseMessages)
        {
            try
            {
                foreach (DtmResponseMessage message in responseMessages)
                {
                    if (message is ErrorResponse)
                    {
                        var responseMessage = message as ErrorResponse;
                        UpdateErrorState(new ErrorData { ErrorDescription = responseMessage.ErrorDescription, IsInError = true });
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                LogException("ProcessMessages", ex);
            }
        }
    }
}
