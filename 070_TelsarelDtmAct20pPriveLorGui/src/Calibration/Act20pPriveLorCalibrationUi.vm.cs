/*
 * Runs a modal calibration dialog. Choosing a calibration point rebuilds a set of three-byte
 * specific-function requests and the instruction lines shown to the user, and the Calibrate
 * command sends those requests to the device. Sending runs inside a DtmOperation, and a
 * continuation on the static STA thread moves the output calibration through its 4 mA, 20 mA and
 * end steps. The selection logic, the send body, HandleResponse and the continuation all share the
 * request lists, _inputOrOutput, _showMsgDialog, _calibrationSuccess and _calibrationFunction.
 * Initialize must run before SelectedValue is set, because the setter works on the collections
 * Initialize creates.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using static Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Definitions;
using Telsarel.Dtm.Act20pPriveLor.Shared.Resources;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Act20pPriveLor.Shared.Messages;
using SydaRio.DtmManager.DtmUiMessages;
using Telsarel.Dtm.Common.Gui;
using DtmModalUiViewModel = SydaRio.DtmManager.Gui.ViewModel.DtmModalUiViewModel;
using SydaRio.DtmManager.Globalization;

#endregion NameSpaces

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Calibration
{
    /// <summary>
    /// Uses UserInterfaceFunctionComponent, InvokeId, LogException and ProcessMessages from
    /// DtmModalUiViewModel for messaging, dialogs and request ids.
    /// </summary>
    public class Act20pPriveLorCalibrationUiViewModel : DtmModalUiViewModel
    {
        #region Constants
        /// <summary>
        /// First byte of every request this class builds. Each request is the array {70,
        /// calibration type, range or step byte}.
        /// </summary>
        private const byte FunctionCalibrationUsingSpecificFunction = 70;
        /// <summary>
        /// Second request byte while a measurement point is selected. SetCalibrationInstruction
        /// resets _inputOrOutput to this on every selection change.
        /// </summary>
        private const byte InputCalibrationType = 3;
        /// <summary>
        /// Second request byte for the Output point. Calibration and SetCalibrationInstruction also
        /// compare against it to tell output mode from input mode.
        /// </summary>
        private const byte OutputCalibrationType = 4;
        /// <summary>
        /// Third byte of the request that starts output calibration, sent when Calibrate runs in
        /// output mode without a command parameter.
        /// </summary>
        private const byte Zero = 0;
        /// <summary>
        /// Third bytes 16 to 20 are sent by FrameOutputCalibrationRequest once
        /// OutputLowOrHighCalibration is true. HighCurrentOutput is sent whatever that flag holds,
        /// because its test comes first.
        /// </summary>
        private const byte HighCurrentOutput = 16;
        private const byte LowCurrentOutput = 17;
        private const byte HighVoltageOutput = 18;
        private const byte LowVoltageOutput = 19;
        private const byte RTDOutput = 20;
        /// <summary>
        /// Third bytes 1 to 4 are sent for the same named steps while OutputLowOrHighCalibration is
        /// still false, so one button parameter can map to two different bytes.
        /// </summary>
        private const byte MinusFourMaSOrOneSClickSpecific = 1;
        private const byte OneVSpecific = 2;
        private const byte MinusOneVSpecific = 3;
        private const byte RTDOutputSpecific = 4;
        /// <summary>
        /// Third byte of the closing output request, sent regardless of OutputLowOrHighCalibration.
        /// </summary>
        private const byte OutputEndCalibration = 64;
        #endregion Constants

        #region Fields
        /// <summary>
        /// Initialize writes this backing field directly, so that first value raises no change
        /// notification.
        /// </summary>
        private bool _calibrationEnabled;
        private ObservableCollection<string> _calibrationInstructions;
        /// <summary>
        /// Requests sent by each Calibrate. SetCalibrationInstruction rebuilds them on selection,
        /// and in output mode each click replaces them.
        /// </summary>
        private FdtList<DtmRequestMessage> _calibrationRequests;
        /// <summary>
        /// Result of the last HandleResponse or caught exception. It gates the zero-point round and
        /// every branch of the continuation in Calibration.
        /// </summary>
        private bool _calibrationSuccess;
        /// <summary>
        /// Set only when Calibrate gets a parameter, so it keeps its last parsed value across later
        /// clicks and selection changes.
        /// </summary>
        private Act20pPriveLorCalibrationFunctions _calibrationFunction;
        /// <summary>
        /// Filled only for the Voltage_200V, Voltage_250Vac and Voltage_1Vac points, and sent as a
        /// second round after the user confirms a message box.
        /// </summary>
        private FdtList<DtmRequestMessage> _zeroPointCalibrationRequests;
        /// <summary>
        /// Text of the OK/Cancel box shown before the zero-point round; empty for points without
        /// one.
        /// </summary>
        private string _zeroPointCalibrationInstruction;
        private bool _outputCalibration;
        private string _outputCalibrationTitle;
        private bool _outputLowOrHighCalibration;
        private EnumerationEntry _selectedValue;
        /// <summary>
        /// When false, HandleResponse skips the success message box; errors are still shown.
        /// </summary>
        private bool _showMsgDialog;
        /// <summary>
        /// Holds InputCalibrationType or OutputCalibrationType and becomes the second byte of every
        /// request built from it.
        /// </summary>
        private byte _inputOrOutput;
        private bool _threeWireSensing;
        #endregion Fields
        #region Properties

        /// <summary>
        /// Calibrate Command
        /// </summary>
        public Command Calibrate { get; private set; }

        /// <summary>
        /// Enumeration of calibraton Items.
        /// </summary>
        public IEnumerable<EnumerationEntry> CalibrationItemList { get; private set; }

        /// <summary>
        /// Shows outputs Calibration Tab.
        /// </summary>
        public bool OutputCalibration
        {
            get { return _outputCalibration; }

            set
            {
                _outputCalibration = value;
                InvokePropertyChanged("OutputCalibration");
            }

        }

        /// <summary>
        /// Boolean for enabling Calibration button.
        /// </summary>
        public bool CalibrationEnabled
        {
            get { return _calibrationEnabled; }

            set
            {
                _calibrationEnabled = value;
                InvokePropertyChanged("CalibrationEnabled");
            }
        }

        /// <summary>
        /// Boolean for Current Output calibration 0 to 20 mA and 4 to 20 mA.
        /// </summary>
        public bool OutputLowOrHighCalibration
        {
            get { return _outputLowOrHighCalibration; }

            set
            {
                _outputLowOrHighCalibration = value;
                InvokePropertyChanged("OutputLowOrHighCalibration");
            }
        }

        /// <summary>
        /// Output Calibration Tab Header.
        /// </summary>
        public string OutputCalibrationTitle
        {
            get { return _outputCalibrationTitle; }
            private set
            {
                _outputCalibrationTitle = value;
                InvokePropertyChanged("OutputCalibrationTitle");
            }
        }

        /// <summary>
        /// Selected enumeration(Calibration Points)entry from enumeation list CalibrationPoints.
        /// </summary> 
        public EnumerationEntry SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                _selectedValue = value;
                InvokePropertyChanged("SelectedValue");
                // Every selection, including the one made in Initialize, resets all calibration
                // state and rebuilds requests and instructions. The value must be non-null, since
                // SetCalibrationInstruction reads its Value.
                SetCalibrationInstruction();
            }
        }

        /// <summary>
        /// String Collection  for displaying instruction at the Calibration Tab.
        /// </summary>
        public ObservableCollection<string> CalibrationInstructions
        {
            get { return _calibrationInstructions; }
            set
            {
                _calibrationInstructions = value;
                InvokePropertyChanged("CalibrationInstructions");
            }
        }

        /// <summary>
        /// Bool to differentiate between three-wire sensing(true) and two-wire sensing Measurement ranges.
        /// </summary>
        public bool ThreeWireSensing
        {
            get { return _threeWireSensing; }
            set
            {
                _threeWireSensing = value;
                InvokePropertyChanged("ThreeWireSensing");
            }
        }

        #endregion Properties

        #region Methods
        /// <summary>
        ///  This method initializes the UI and assigns the UserInterface Function Component to the Ui View Model specific UserInterface Function Component.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent"></param>
        public void Initialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            base.Initialize(userInterfaceFunctionComponent);

            // Written to the field, not the property, so no change notification is raised here.
            _calibrationEnabled = true;

            CalibrationItemList = EnumerationEntries.CalibrationPoints;

            // The can-execute delegate always returns true; the button is disabled during a run
            // through CalibrationEnabled instead.
            Calibrate = new Command(Calibration, () => true);

            // Both request lists and the instruction collection must exist before SelectedValue is
            // set below, because its setter clears and fills them.
            _calibrationRequests = new FdtList<DtmRequestMessage>();

            _zeroPointCalibrationRequests = new FdtList<DtmRequestMessage>();

            CalibrationInstructions = new ObservableCollection<string>();

            // Preselects Current_25mA, which makes the setter build one request {70, 3, 0x31} and
            // a single instruction line with 20mA.
            SelectedValue = CalibrationItemList.FirstOrDefault(s => s.Value == (int)CalibrationPoints.Current_25mA);

            // Set after SelectedValue, so it overrides the false that SetCalibrationInstruction
            // writes for Current_25mA.
            ThreeWireSensing = true;

            OutputCalibration = false;

            OutputLowOrHighCalibration = false;

            // Starts as true so the first zero-point check and continuation see a success state.
            _calibrationSuccess = true;

            // The title starts at 4 mA, the first output step; the continuation later switches it
            // to 20 mA.
            OutputCalibrationTitle = string.Format(CalibrationUiText.OutputCalibration, "4 mA");

            _inputOrOutput = InputCalibrationType;

            _showMsgDialog = true;
        }

        /// <summary>
        /// This method can register all the Resource Translator that are required to update the UI.
        /// </summary>
        protected override void CreateResourceTranslators()
        {
            AddResourceTranslator(new DummyResourceTranslator());
        }

        /// <summary>
        /// This method sets the Instruction to be displayed at the calibration Tab.
        /// </summary>
        private void SetCalibrationInstruction()
        {
            // Every call starts from a blank state: instructions, zero-point text, both request
            // lists and the output flags are reset before the switch picks the point.
            CalibrationInstructions.Clear();

            _zeroPointCalibrationInstruction = string.Empty;

            _calibrationRequests.Clear();

            _zeroPointCalibrationRequests.Clear();

            OutputCalibration = false;

            OutputLowOrHighCalibration = false;

            _showMsgDialog = true;

            // Input mode is the default; only the Output case switches to OutputCalibrationType.
            _inputOrOutput = InputCalibrationType;

            // A zero lowRange or zeroPointRange means the point has no such request. highRange is
            // always sent, even as 0 for Output.
            byte highRange = 0;

            byte lowRange = 0;

            byte zeroPointRange = 0;

            string highRangeValue = string.Empty;

            string lowRangeValue = string.Empty;

            // Only the two RTD cases set this back to true.
            ThreeWireSensing = false;

            // Each case picks the range bytes sent as the third request byte and the text put into
            // the instructions. For example, Voltage_12V_28V yields requests {70, 3, 0x21} and
            // {70, 3, 0x23} and one line containing 10V.
            switch ((CalibrationPoints)SelectedValue.Value)
            {
                case CalibrationPoints.Voltage_150mV_600mV_TC:
                    highRange = 0x11;
                    lowRange = 0x13;
                    highRangeValue = "150mV";
                    break;

                case CalibrationPoints.Voltage_12V_28V:
                    highRange = 0x21;
                    lowRange = 0x23;
                    highRangeValue = "10V";
                    break;

                case CalibrationPoints.Current_5A:
                    highRange = 0x30;
                    highRangeValue = "3A";
                    break;

                case CalibrationPoints.Current_25mA:
                    highRange = 0x31;
                    highRangeValue = "20mA";
                    break;

                case CalibrationPoints.RTD_LowRange:
                    ThreeWireSensing = true;
                    highRange = 0x54;
                    lowRange = 0x55;
                    highRangeValue = "750Ohm";
                    break;

                case CalibrationPoints.RTD_HighRange:
                    ThreeWireSensing = true;
                    highRange = 0x51;
                    highRangeValue = "10kOhm";
                    break;

                // The three zero-point cases suppress the first success box because a second round
                // follows. Calibration sets _showMsgDialog back to true before handling the
                // zero-point response.
                case CalibrationPoints.Voltage_200V:
                    _showMsgDialog = false;
                    highRange = 0x26;
                    highRangeValue = "200V";
                    zeroPointRange = 0x25;
                    lowRangeValue = "10V";
                    _zeroPointCalibrationInstruction = CalibrationUiText.CalibrationInstructionPart1 + lowRangeValue + CalibrationUiText.CalibrationInstructionLowRange;
                    break;

                case CalibrationPoints.Voltage_250Vac:
                    _showMsgDialog = false;
                    highRange = 0x70;
                    highRangeValue = "250 Vac";
                    zeroPointRange = 0x77;
                    lowRangeValue = "1 Vac";
                    _zeroPointCalibrationInstruction = CalibrationUiText.CalibrationInstructionPart1 + lowRangeValue + CalibrationUiText.CalibrationInstructionLowRange;
                    break;

                case CalibrationPoints.Voltage_1Vac:
                    _showMsgDialog = false;
                    highRange = 0x74;
                    highRangeValue = "1000 mVac";
                    zeroPointRange = 0x7B;
                    lowRangeValue = "100 mVac";
                    _zeroPointCalibrationInstruction = CalibrationUiText.CalibrationInstructionPart1 + lowRangeValue + CalibrationUiText.CalibrationInstructionLowRange;
                    break;

                // Output builds only the start request {70, 4, 0} and the pre-output instruction.
                // The per-step requests come later from Calibrate parameters.
                case CalibrationPoints.Output:
                    _showMsgDialog = false;
                    _inputOrOutput = OutputCalibrationType;
                    highRange = 0x0;
                    OutputLowOrHighCalibration = false;
                    break;

                // An unknown point returns with both lists and the instructions empty, so a later
                // Calibrate sends an empty request list.
                default:
                    return;
            }

            // The high-range request is always first, so its response is handled before the
            // low-range one in the same send.
            _calibrationRequests.Add(new Act20pPriveLorSpecificFunctionRequest(InvokeId)
            {
                Data = new[]
                {
                    FunctionCalibrationUsingSpecificFunction,
                    _inputOrOutput,
                    highRange
                }
            });

            if (lowRange != 0)
            {
                _calibrationRequests.Add(new Act20pPriveLorSpecificFunctionRequest(InvokeId)
                {
                    Data = new[]
                    {
                        FunctionCalibrationUsingSpecificFunction,
                        _inputOrOutput,
                        lowRange
                    }
                });
            }

            // Goes to its own list so Calibration can send it only after the first round succeeds
            // and the user confirms.
            if (zeroPointRange != 0)
            {
                _zeroPointCalibrationRequests.Add(new Act20pPriveLorSpecificFunctionRequest(InvokeId)
                {
                    Data = new[]
                    {
                        FunctionCalibrationUsingSpecificFunction,
                        _inputOrOutput,
                        zeroPointRange
                    }
                });
            }

            // Output mode stops here with a single instruction; the range text is not used.
            if (_inputOrOutput == OutputCalibrationType)
            {
                CalibrationInstructions.Add(CalibrationUiText.PreOutputCalibrationInstruction);
                return;
            }

            // Zero-point points get three lines: a heading, the high-range step and the low-range
            // step, for example 200V and 10V for Voltage_200V.
            if (zeroPointRange != 0)
            {
                CalibrationInstructions.Add(CalibrationUiText.ZeroPointCalibrationInstruction1);
                CalibrationInstructions.Add(CalibrationUiText.ZeroPointCalibrationInstructionHighRangeTitle + CalibrationUiText.CalibrationInstructionPart1 + highRangeValue + CalibrationUiText.CalibrationInstructionPart2);
                CalibrationInstructions.Add(CalibrationUiText.ZeroPointCalibrationInstructionLowRangeTitle + CalibrationUiText.ZeroPointCalibrationInstructionLowRangeInstruction1 + lowRangeValue + CalibrationUiText.ZeroPointCalibrationInstructionLowRangeInstruction2);
            }
            else
            {
                CalibrationInstructions.Add(CalibrationUiText.CalibrationInstructionPart1 + highRangeValue + CalibrationUiText.CalibrationInstructionPart2);
            }
        }

        /// <summary>
        /// This method sends the calibration Request.
        /// </summary>
        /// <param name="parameter"></param>
        private void Calibration(object parameter)
        {
           // Disabled for the whole run; both the send body and the continuation set it back to
           // true.
           CalibrationEnabled = false;

            // In output mode before the low/high stage, the success box is suppressed.
            // FrameOutputCalibrationRequest also clears the flag for every step except the end
            // step.
            if (!OutputLowOrHighCalibration && _inputOrOutput == OutputCalibrationType)
            {
                _showMsgDialog = false;
            }

            // The body sends requests synchronously through
            // EndSendMessages(BeginSendMessages(...)) and may wait on message boxes. Any exception
            // inside it lands in the catch below.
            DtmOperation dtmOperation = new DtmOperation("UpdateUi", context =>
            {
                try
                {
                    {
                        // A command parameter names an output calibration step and must parse as
                        // an Act20pPriveLorCalibrationFunctions name; otherwise Enum.Parse throws
                        // and the catch below reports failure.
                        if (parameter != null)
                        {
                            _calibrationFunction =
                                (Act20pPriveLorCalibrationFunctions) Enum.Parse(
                                    typeof (Act20pPriveLorCalibrationFunctions), parameter.ToString());

                            // Replaces the request list with the single request for the parsed
                            // step.
                            FrameOutputCalibrationRequest();
                        }
                        else if (_inputOrOutput == OutputCalibrationType)
                        {
                            // Without a parameter in output mode, the list is reset to the start
                            // request {70, 4, 0}, since an earlier step may have replaced it.
                            _calibrationRequests.Clear();

                            _calibrationRequests.Add(new Act20pPriveLorSpecificFunctionRequest(InvokeId)
                            {
                                Data = new[]
                                {
                                    FunctionCalibrationUsingSpecificFunction,
                                    _inputOrOutput,
                                    Zero
                                }
                            });
                        }
                      
                        // All requests in the list go out as one batch, and this call waits for
                        // their responses.
                        var calibrationResponseMessages =

                            UserInterfaceFunctionComponent.DtmUiMessaging.EndSendMessages(
                                UserInterfaceFunctionComponent.DtmUiMessaging.BeginSendMessages(
                                    _calibrationRequests, null, null, null));

                        // Sets _calibrationSuccess, which the zero-point check below and the
                        // continuation read.
                        HandleResponse(calibrationResponseMessages);

                        // The zero-point round runs only when such requests exist, the first round
                        // succeeded and the user presses OK. Cancel skips it without marking
                        // failure.
                        if (_zeroPointCalibrationRequests.Any() && _calibrationSuccess && (
                                UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(_zeroPointCalibrationInstruction,
                                    CalibrationUiText.CalibrationMessageBoxCaption,
                                    MessageBoxButton.OKCancel,
                                    MessageBoxImage.Information) == MessageBoxResult.OK))
                        {
                            var zeroPointResponseMessages =

                                UserInterfaceFunctionComponent.DtmUiMessaging.EndSendMessages(
                                    UserInterfaceFunctionComponent.DtmUiMessaging.BeginSendMessages(
                                        _zeroPointCalibrationRequests, null, null, null));

                            // Turned back on so the success box appears once, after the zero-point
                            // result rather than after the first round.
                            _showMsgDialog = true;
                            HandleResponse(zeroPointResponseMessages);
                        }

                        CalibrationEnabled = true;

                    }
                }
                catch (Exception exception)
                {
                    LogException("Error doing calibration", exception);
                    // Marking failure makes the continuation skip every output-step branch.
                    CalibrationEnabled = true;
                    _calibrationSuccess = false;
                    UserInterfaceFunctionComponent.FrameUi?.ShowMessageBox(
                        CalibrationUiText.CalibrationFailMessage,
                        CalibrationUiText.CalibrationMessageBoxCaption, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                }
            });

            // Runs after the body on the static STA thread, whether the body succeeded or failed,
            // and advances the output-calibration stage.
            dtmOperation.ContinueWith((prev, cont) =>
            {
                // Step one: the start request succeeded while the output tab was hidden, so the
                // tab opens with 4 mA instructions.
                if (((SelectedValue.Value == (int)CalibrationPoints.Output) && (!OutputCalibration) && _calibrationSuccess))
                {
                    OutputCalibration = true;
                    CalibrationInstructions.Clear();
                    OutputCalibrationTitle = string.Format(CalibrationUiText.OutputCalibration, "4 mA");
                    CalibrationInstructions.Add(string.Format(CalibrationUiText.CalibrationOutputInstructionPart1, "4 mA"));
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationOutputInstructionPart3);
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationOutputInstructionPart4);
                }
                else if ((SelectedValue.Value == (int)CalibrationPoints.Output) && _calibrationFunction == Act20pPriveLorCalibrationFunctions.HighCurrentOutput && _calibrationSuccess)
                {
                    // Step two: after HighCurrentOutput succeeds, this flag turns true, so later
                    // parameters map to bytes 17 to 20 instead of 1 to 4, and the title shows 20
                    // mA.
                    OutputLowOrHighCalibration = true;
                    OutputCalibrationTitle = string.Format(CalibrationUiText.OutputCalibration, "20 mA");
                    CalibrationInstructions.Clear();
                    CalibrationInstructions.Add(string.Format(CalibrationUiText.CalibrationOutputInstructionPart1, "20 mA"));
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationOutputInstructionPart3);
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationOutputInstructionPart5);
                }
                else if (_calibrationFunction == Act20pPriveLorCalibrationFunctions.OutputEndCalibration && _calibrationSuccess)
                {
                    // End step: after OutputEndCalibration succeeds, the tab closes and the
                    // pre-output instruction returns. _calibrationFunction keeps this value until
                    // the next parameter.
                    OutputCalibration = false;
                    CalibrationInstructions.Clear();
                    CalibrationInstructions.Add(CalibrationUiText.PreOutputCalibrationInstruction);
                }

                // Runs for every outcome, so the button is usable again even when no branch
                // matched.
                CalibrationEnabled = true;
            }
                , DtmOperationThreadType.StaticSTA);
			
            UserInterfaceFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.AsynchAutoModal);
        }

        /// <summary>
        /// This method operates on Request for the Calibration specific functions.
        /// </summary>
        private void FrameOutputCalibrationRequest()
        {
            // Each call leaves one request in the list, or none if the parsed step matches no test
            // below. Success boxes stay off except for the end step.
            _calibrationRequests.Clear();

            _showMsgDialog = false;

            // Checked before the flag-dependent tests, so HighCurrentOutput always sends byte 16.
            if (_calibrationFunction == Act20pPriveLorCalibrationFunctions.HighCurrentOutput)
            {
                _calibrationRequests.Add(new Act20pPriveLorSpecificFunctionRequest(InvokeId)
                {
                    Data = new[]
                    {
                        FunctionCalibrationUsingSpecificFunction, OutputCalibrationType, HighCurrentOutput
                    }
                });

                return;
            }

            // With OutputLowOrHighCalibration true, steps send bytes 17 to 20; for example,
            // LowVoltageOutput gives {70, 4, 19}.
            if (OutputLowOrHighCalibration && _calibrationFunction == Act20pPriveLorCalibrationFunctions.LowCurrentOutput)
            {
                _calibrationRequests.Add(new Act20pPriveLorSpecificFunctionRequest(InvokeId)
                {
                    Data = new[]
                    {
                        FunctionCalibrationUsingSpecificFunction, OutputCalibrationType, LowCurrentOutput
                    }
                });

                return;
            }

            if (OutputLowOrHighCalibration && _calibrationFunction == Act20pPriveLorCalibrationFunctions.HighVoltageOutput)
            {
                _calibrationRequests.Add(new Act20pPriveLorSpecificFunctionRequest(InvokeId)
                {
                    Data = new[]
                    {
                        FunctionCalibrationUsingSpecificFunction, OutputCalibrationType, HighVoltageOutput
                    }
                });

                return;
            }

            if (OutputLowOrHighCalibration && _calibrationFunction == Act20pPriveLorCalibrationFunctions.LowVoltageOutput)
            {
                _calibrationRequests.Add(new Act20pPriveLorSpecificFunctionRequest(InvokeId)
                {
                    Data = new[]
                    {
                        FunctionCalibrationUsingSpecificFunction, OutputCalibrationType, LowVoltageOutput
                    }
                });

                return;
            }

            if (OutputLowOrHighCalibration && _calibrationFunction == Act20pPriveLorCalibrationFunctions.RTDOutput)
            {
                _calibrationRequests.Add(new Act20pPriveLorSpecificFunctionRequest(InvokeId)
                {
                    Data = new[]
                    {
                        FunctionCalibrationUsingSpecificFunction, OutputCalibrationType, RTDOutput
                    }
                });

                return;
            }

            // With the flag false, the same steps send bytes 1 to 4; for example, LowVoltageOutput
            // gives {70, 4, 3}.
            if (!OutputLowOrHighCalibration && _calibrationFunction == Act20pPriveLorCalibrationFunctions.HighVoltageOutput)
            {
                _calibrationRequests.Add(new Act20pPriveLorSpecificFunctionRequest(InvokeId)
                {
                    Data = new[]
                    {
                        FunctionCalibrationUsingSpecificFunction, OutputCalibrationType, OneVSpecific
                    }
                });

                return;
            }

            if (!OutputLowOrHighCalibration && _calibrationFunction == Act20pPriveLorCalibrationFunctions.LowCurrentOutput)
            {
                _calibrationRequests.Add(new Act20pPriveLorSpecificFunctionRequest(InvokeId)
                {
                    Data = new[]
                    {
                        FunctionCalibrationUsingSpecificFunction, OutputCalibrationType,
                        MinusFourMaSOrOneSClickSpecific
                    }
                });

                return;
            }

            if (!OutputLowOrHighCalibration && _calibrationFunction == Act20pPriveLorCalibrationFunctions.LowVoltageOutput)
            {
                _calibrationRequests.Add(new Act20pPriveLorSpecificFunctionRequest(InvokeId)
                {
                    Data = new[]
                    {
                        FunctionCalibrationUsingSpecificFunction,
                        OutputCalibrationType,
                        MinusOneVSpecific
                    }
                });

                return;
            }

            if (!OutputLowOrHighCalibration && _calibrationFunction == Act20pPriveLorCalibrationFunctions.RTDOutput)
            {
                _calibrationRequests.Add(new Act20pPriveLorSpecificFunctionRequest(InvokeId)
                {
                    Data = new[]
                    {
                        FunctionCalibrationUsingSpecificFunction, OutputCalibrationType, RTDOutputSpecific
                    }
                });

                return;
            }

            // The end step resets OutputLowOrHighCalibration so the next run starts with the 1 to
            // 4 mapping, and turns the success box back on.
            if (_calibrationFunction == Act20pPriveLorCalibrationFunctions.OutputEndCalibration)
            {
                _showMsgDialog = true;
                OutputLowOrHighCalibration = false;
                _calibrationRequests.Add(new Act20pPriveLorSpecificFunctionRequest(InvokeId)
                {
                    Data =
                        new[]
                        {
                            FunctionCalibrationUsingSpecificFunction, OutputCalibrationType,
                            OutputEndCalibration
                        }
                });
            }
        }

        /// <summary>
        /// This method operates on Response of the requests.
        /// </summary>
        /// <param name="responseMessages"></param>
        private void HandleResponse(IEnumerable<DtmResponseMessage> responseMessages)
        {
            // Stays null while no ErrorResponse is seen. A later error overwrites an earlier one,
            // so only the last is shown.
            string errorResponseDescription = null;

            foreach (DtmResponseMessage responseMessage in responseMessages)
            {
                // A null entry ends handling at once: no box is shown, and _calibrationSuccess
                // keeps its previous value.
                if (responseMessage == null)
                {
                    return;
                }

                // A specific-function response counts as success and needs no further handling.
                if (responseMessage is Act20pPriveLorSpecificFunctionResponse)
                {
                    continue;
                }

                if (responseMessage is ErrorResponse)
                {
                    ErrorResponse response = responseMessage as ErrorResponse;

                    // Connection failures detected by this substring get a localized text instead
                    // of the raw description.
                    if (response.ErrorDescription.Contains("Could not connect"))
                    {
                        errorResponseDescription = InstructionAndOtherMessages.ConnectionDisturbedCheckConnection;
                    }
                    else
                    {
                        errorResponseDescription = response.ErrorDescription;
                    }

                    // The fail message is prefixed, followed by blank lines, before the detail.
                    errorResponseDescription = string.Format("{0} \n \n {1}", CalibrationUiText.CalibrationFailMessage, errorResponseDescription);
                    continue;
                }

                // Any other response type goes to ProcessMessages and does not count as an error.
                ProcessMessages(responseMessage);
            }

            // An empty response sequence also reaches here with no error and counts as success.
            if (errorResponseDescription == null)
            {
                if (_showMsgDialog)
                {
                    UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(CalibrationUiText.CalibrationSuccessMessage, CalibrationUiText.CalibrationMessageBoxCaption,
                        MessageBoxButton.OK);
                }

                _calibrationSuccess = true;
                return;
            }

            // Any error marks the run as failed, which stops the zero-point round and the
            // output-step continuation from advancing.
            _calibrationSuccess = false;

            UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(errorResponseDescription, CalibrationUiText.CalibrationMessageBoxCaption, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        #endregion Methods
    }
}
