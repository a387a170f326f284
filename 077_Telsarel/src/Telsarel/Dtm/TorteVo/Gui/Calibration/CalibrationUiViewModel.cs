/*
 * Drives a device calibration screen. Each pick from InputList rebuilds the wiring instructions,
 * the instruction image, the pin labels of three terminal groups and the calibration point to
 * send. The Calibrate command sends a three-byte specific-function request holding that
 * calibration point, asynchronously, through the UI messaging of the component passed to
 * Initialize. The callback ends the send and runs response handling as a modal DTM operation,
 * which shows success or failure in a message box. Initialize must be called before Calibrate or
 * PerformCloseOperation, because both dereference the stored component.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Parameter.Types;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.TorteVo.Shared;
using Telsarel.Dtm.TorteVo.Shared.Definitions;
using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;
using Telsarel.Dtm.TorteVo.Shared.Messages;
using Telsarel.Dtm.TorteVo.Shared.Resources;
using TorteVoCalibration = Telsarel.Dtm.TorteVo.Shared.Definitions.Definitions.TorteVoCalibration;

namespace Telsarel.Dtm.TorteVo.Gui.Calibration
{
    public class CalibrationUiViewModel:UiFunctionViewModelBase
    {
        /// <summary>
        /// Supplied by Initialize; provides the messaging, the operation runner, the frame UI and
        /// the function used for every device exchange and message box.
        /// </summary>
        private IUserInterfaceFunctionComponent _userInterfaceFunctionComponent; 
        private Uri calibrationInstructionImagePath;
        private ObservableCollection<string> calibrationInstructions; 
        /// <summary>
        /// Set only by SetCalibrationInstruction and sent as the last byte of the request, so
        /// Calibrate uses the point of the most recent selection that matched a case.
        /// </summary>
        private TorteVoCalibration calibrationPoint;
        /// <summary>
        /// Each group holds four TerminalConnection entries created in
        /// InitializeTerminalConnections; their PinDescription values are the labels rewritten on
        /// each selection.
        /// </summary>
        private ObservableCollection<TerminalConnection> inputSignalGroup11to14;
        private ObservableCollection<TerminalConnection> inputSignalGroup21to24;
        private ObservableCollection<TerminalConnection> powerSupplySignalGroup61to64;
        private EnumerationEntry selectedValue;
        private bool _isBusy;

        public CalibrationUiViewModel(IEnumerable<ParameterDefinition> parameterModel) 
            : base(SydaRio.DtmManager.Gui.OperationMode.DirectMode, SydaRio.DtmManager.ParameterExposure.DataSource.Device)
        {
            IsBusy = false;
            this.InputList = EnumerationEntries.CalibrationPoints;
            // The collections must exist and the pins be added before SelectedValue is set below,
            // because its setter clears CalibrationInstructions and looks pins up by number.
            this.calibrationInstructions = new ObservableCollection<string>();
            this.inputSignalGroup11to14 = new ObservableCollection<TerminalConnection>();
            this.inputSignalGroup21to24 = new ObservableCollection<TerminalConnection>();
            this.powerSupplySignalGroup61to64 = new ObservableCollection<TerminalConnection>();
            InitializeTerminalConnections();
            // Starts on the entry whose Value is 49, which SetCalibrationInstruction maps to the
            // 20mA input and Calibrate30mA, so the screen opens with instructions already filled.
            this.SelectedValue = this.InputList.FirstOrDefault(s => s.Value == 49);
            // The can-execute delegate always returns true, so the command stays enabled even
            // while IsBusy is true.
            this.Calibrate = new MyCommand(this.Calibration,
                () => {
                    return true;
                });
        }

        public MyCommand Calibrate
        {
            get; private set;
        }

        /// <summary>
        /// Each matched case sets this to a WPF pack URI of an image resource; the change
        /// notification lets a bound image update.
        /// </summary>
        public Uri CalibrationInstructionImagePath
        {
            get { return calibrationInstructionImagePath;}
            set
            {
                calibrationInstructionImagePath = value;
                this.InvokePropertyChanged("CalibrationInstructionImagePath");
            }
        }

        public ObservableCollection<string> CalibrationInstructions
        {
            get { return calibrationInstructions;}
            set
            {
                calibrationInstructions = value;
                this.InvokePropertyChanged("CalibrationInstructions");
            }
        }
        
        /// <summary>
        /// Filled from EnumerationEntries.CalibrationPoints; each entry's Value selects a case in
        /// SetCalibrationInstruction.
        /// </summary>
        public IEnumerable<EnumerationEntry> InputList { get; private set; }

        public ObservableCollection<TerminalConnection> InputSignalGroup11to14
        {
            get { return inputSignalGroup11to14; }
        }

        public ObservableCollection<TerminalConnection> InputSignalGroup21to24
        {
            get { return inputSignalGroup21to24;}
        }

        public ObservableCollection<TerminalConnection> PowerSupplySignalGroup61to64
        {
            get { return powerSupplySignalGroup61to64; }
        }

        public EnumerationEntry SelectedValue
        {
            get { return selectedValue; }
            // Every assignment, including the one in the constructor, rebuilds the instructions,
            // image, pin labels and calibration point for the new value.
            set
            {
                selectedValue = value;
                this.InvokePropertyChanged("SelectedValue");
                SetCalibrationInstruction();
            }
        }

        /// <summary>
        /// Falls back to Guid.Empty when Initialize has not been called or the component has no
        /// Function, so a request can still be built.
        /// </summary>
        private Guid InvokeId
        {
            get
            {
                if(_userInterfaceFunctionComponent != null && _userInterfaceFunctionComponent.Function != null)
                return _userInterfaceFunctionComponent.Function.InvokeId;

                return Guid.Empty;
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                this.InvokePropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// Stores the component used by Calibrate, the response callback and PerformCloseOperation;
        /// nothing else in this class sets it.
        /// </summary>
        public void Initialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            _userInterfaceFunctionComponent = userInterfaceFunctionComponent;
        }

        /// <summary>
        /// Ignores both arguments and sets an empty FunctionResult as the modal result.
        /// </summary>
        public override void PerformCloseOperation(ManualDtmOperation operation, Fdt.ProgressCallback progress)
        {
            // Inform DTM Manager that UI Function is complete
            this._userInterfaceFunctionComponent.Function.SetModalResult(new FunctionResult());
        }

        /// <summary>
        /// Send TorteVo Specific Function Request to the device
        /// with Sub Function Calibration
        /// </summary>
        /// <param name="parameter"></param>
        private void Calibration(object parameter)
        {
            // Set back to false at the end of CalibrationRequestCallback, on both the normal and
            // the exception path.
            IsBusy = true;
            TorteVoSpecificFunctionRequest request = new TorteVoSpecificFunctionRequest(InvokeId);
            // Sub-function 0x13 is sent with the selected calibration point converted to int, then
            // cut to one byte by ConstructTorteVoSpecificFunctionRequestData.
            request.Data = ConstructTorteVoSpecificFunctionRequestData(0x13, (int)calibrationPoint);
            // Sends a one-element list and returns at once; CalibrationRequestCallback runs when
            // the exchange completes.
            this._userInterfaceFunctionComponent.DtmUiMessaging.BeginSendMessages(new Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage>(request), null, CalibrationRequestCallback, null);
        }

        private void CalibrationRequestCallback(IAsyncResult ar)
        {
            try
            {
                // EndSendMessages sits inside the try, so a failed exchange goes to the catch,
                // which logs it and shows the calibration failure message.
                Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage> responses = this._userInterfaceFunctionComponent.DtmUiMessaging.EndSendMessages(ar);
                // Response handling is wrapped in a DtmOperation and started as Modal through the
                // component's operation runner, rather than run directly in this callback.
                DtmOperation op = new DtmOperation("HandleResponses",
                    (DtmOperationContext context) =>
                    {
                        HandleResponse(responses);
                    });

                this._userInterfaceFunctionComponent.DtmOperation.Start(op, DtmOperationExecutionType.Modal);

            }
            catch (Exception ex)
            {
                this.LogException("ResetFactoryDefaultRequestCallback", ex);
                _userInterfaceFunctionComponent.FrameUi.ShowMessageBox(CalibrationUiText.CalibrationFailMessage,
                    CalibrationUiText.CalibrationMessageBoxCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Runs after either the try or the catch, so IsBusy is cleared once Start returns or
            // the failure box has been shown.
            IsBusy = false;
        }

        /// <summary>
        /// Builds the payload as a fixed first byte, then the sub-function, then the data; the byte
        /// casts keep only the low eight bits, so a data value of 0x113 would be sent as 0x13.
        /// </summary>
        private byte[] ConstructTorteVoSpecificFunctionRequestData(int subFunction, int data)
        {
            return new byte[] { 0x46, (byte)subFunction, (byte)data };
        }

        private void HandleResponse(IEnumerable<Cynorix.Dtm.DtmResponseMessage> responseMessages)
        {
            foreach (Cynorix.Dtm.DtmResponseMessage responseMessage in responseMessages)
            {
                // A null entry ends the whole loop, so any responses after it are not handled.
                if (responseMessage == null)
                {
                    return;
                }

                // One message box is shown per response, so a list with several responses shows
                // several boxes.
                if (responseMessage is TorteVoSpecificFunctionResponse)
                {
                    _userInterfaceFunctionComponent.FrameUi.ShowMessageBox(  CalibrationUiText.CalibrationSuccessMessage,
                         CalibrationUiText.CalibrationMessageBoxCaption, MessageBoxButton.OK);
                }
                else if (responseMessage is ErrorResponse)
                {
                    ErrorResponse errorResponse = responseMessage as ErrorResponse;
                    // A description containing "Could not connect" is replaced by the shared
                    // connection-issues text; any other description is shown unchanged.
                    string description = errorResponse.ErrorDescription.Contains("Could not connect")
                        ? InstructionAndOtherMessages.ErrorMessage_ConnectionIssues
                        : errorResponse.ErrorDescription;
                    // The failure message comes first and the detail follows after line breaks,
                    // giving "<fail message> \n \n <description>".
                    description = string.Format("{0} \n \n {1}", CalibrationUiText.CalibrationFailMessage, description);
                    _userInterfaceFunctionComponent.FrameUi.ShowMessageBox(description,
                        CalibrationUiText.CalibrationMessageBoxCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // Responses of any other type are passed unchanged to ProcessMessages.
                    ProcessMessages(responseMessage);
                }
            }
        }

        /// <summary>
        /// Creates the fixed layout of pins 11–14, 21–24 and 61–64. The input labels set here are
        /// overwritten by the constructor's first selection. The power supply labels are not
        /// changed anywhere else in this class.
        /// </summary>
        private void InitializeTerminalConnections()
        {
            inputSignalGroup11to14.Add(new TerminalConnection("11", null, "Input"));
            inputSignalGroup11to14.Add(new TerminalConnection("12", null, "Input"));
            inputSignalGroup11to14.Add(new TerminalConnection("13", "mA", "Input"));
            inputSignalGroup11to14.Add(new TerminalConnection("14", "0V in", "Input"));

            inputSignalGroup21to24.Add(new TerminalConnection("21", null, "Input"));
            inputSignalGroup21to24.Add(new TerminalConnection("22", null, "Input"));
            inputSignalGroup21to24.Add(new TerminalConnection("23", null, "Input"));
            inputSignalGroup21to24.Add(new TerminalConnection("24", null, "Input"));

            powerSupplySignalGroup61to64.Add(new TerminalConnection("61", "Negative (-)", "PowerSupply"));
            powerSupplySignalGroup61to64.Add(new TerminalConnection("62", "NC", "PowerSupply"));
            powerSupplySignalGroup61to64.Add(new TerminalConnection("63", "Positive (+)", "PowerSupply"));
            powerSupplySignalGroup61to64.Add(new TerminalConnection("64", "NC", "PowerSupply"));
        }

        /// <summary>
        /// Clears the labels of all eight input pins, so only the pins named by the new case carry
        /// a label. It relies on every pin number existing in its group, which
        /// InitializeTerminalConnections ensures.
        /// </summary>
        private void ResetInputTerminalConnections()
        {
            inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "11").PinDescription = null;
            inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "12").PinDescription = null;
            inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = null;
            inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = null;

            inputSignalGroup21to24.FirstOrDefault(i => i.PinNumber == "21").PinDescription = null;
            inputSignalGroup21to24.FirstOrDefault(i => i.PinNumber == "22").PinDescription = null;
            inputSignalGroup21to24.FirstOrDefault(i => i.PinNumber == "23").PinDescription = null;
            inputSignalGroup21to24.FirstOrDefault(i => i.PinNumber == "24").PinDescription = null;
        }

        private void SetCalibrationInstruction()
        {
            // Clears before the switch so text and labels from the previous selection do not
            // remain. For a value with no case, the instructions and input labels stay empty while
            // the image and calibrationPoint keep their previous values.
            ResetInputTerminalConnections();
            CalibrationInstructions.Clear();
            switch (this.SelectedValue.Value)
            {
                // Several selectable values share one calibration point: values 0–9 and 19 all set
                // Calibrate150mV and label pin 13 "mV" and pin 14 "0V in".
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 19:
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInputDescriptionPart1 + "150mV & Thermocouple" + CalibrationUiText.CalibrationInputDescriptionPart2);
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInstructionPart1 + CalibrationUiText.CalibrationInstructionPart2 + "150mV" + CalibrationUiText.CalibrationInstructionPart3);
                    CalibrationInstructionImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/Calibration/150mV_Input.png");
                    this.calibrationPoint = TorteVoCalibration.Calibrate150mV;
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = "mV";
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = "0V in";
                    break;

                // Only value 17 selects the 600mV point; its pin labels match the 150mV case.
                case 17:
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInputDescriptionPart1 + "600mV" + CalibrationUiText.CalibrationInputDescriptionPart2);
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInstructionPart1 + CalibrationUiText.CalibrationInstructionPart2 + "600mV" + CalibrationUiText.CalibrationInstructionPart3);
                    CalibrationInstructionImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/Calibration/600mV_Input.png");
                    this.calibrationPoint = TorteVoCalibration.Calibrate600mV;
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = "mV";
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = "0V in";
                    break;

                // The description names the 300V range, while the instruction and image use 100V
                // as the applied value. Pin 21 gets "<300Vdc" and pin 14 "0V in".
                case 32:
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInputDescriptionPart1 + "300V" + CalibrationUiText.CalibrationInputDescriptionPart2);
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInstructionPart1 + CalibrationUiText.CalibrationInstructionPart2 + "100V" + CalibrationUiText.CalibrationInstructionPart3);
                    CalibrationInstructionImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/Calibration/100V_Input.png");
                    this.calibrationPoint = TorteVoCalibration.Calibrate300V;
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = "0V in";
                    inputSignalGroup21to24.FirstOrDefault(i => i.PinNumber == "21").PinDescription = "<300Vdc";
                    break;

                // The description names the 30V range, while the instruction and image use 10V.
                // Pin 12 gets "<28Vdc" and pin 14 "0V in".
                case 33:
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInputDescriptionPart1 + "30V" + CalibrationUiText.CalibrationInputDescriptionPart2);
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInstructionPart1 + CalibrationUiText.CalibrationInstructionPart2 + "10V" + CalibrationUiText.CalibrationInstructionPart3);
                    CalibrationInstructionImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/Calibration/10V_Input.png");
                    this.calibrationPoint = TorteVoCalibration.Calibrate30V;
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "12").PinDescription = "<28Vdc";
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = "0V in";
                    break;

                case 49:
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInputDescriptionPart1 + "25mA" + CalibrationUiText.CalibrationInputDescriptionPart2);
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInstructionPart1 + CalibrationUiText.CalibrationInstructionPart2 + "20mA" + CalibrationUiText.CalibrationInstructionPart3);
                    CalibrationInstructionImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/Calibration/20mA_Input.png");
                    this.calibrationPoint = TorteVoCalibration.Calibrate30mA;
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = "mA";
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = "0V in";
                    break;

                // This case labels pin 23 in the 21–24 group together with pin 14 in the 11–14
                // group, so both input groups change.
                case 48:
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInputDescriptionPart1 + "5A" + CalibrationUiText.CalibrationInputDescriptionPart2);
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInstructionPart1 + CalibrationUiText.CalibrationInstructionPart2 + "3A" + CalibrationUiText.CalibrationInstructionPart3);
                    CalibrationInstructionImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/Calibration/3A_Input.png");
                    this.calibrationPoint = TorteVoCalibration.Calibrate5A;
                    inputSignalGroup21to24.FirstOrDefault(i => i.PinNumber == "23").PinDescription = "<5A dc";
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = "0V in";
                    break;

                // Resistance cases label pins 11, 13 and 14 "Res" and leave pin 12 empty; values
                // 64, 67, 68 and 85 all select the 750Ω point.
                case 64:
                case 67:
                case 68:
                case 85:
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInputDescriptionPart1 + "750Ω & RTD-PT100/Ni120/Cu10" + CalibrationUiText.CalibrationInputDescriptionPart2);
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInstructionPart1 + CalibrationUiText.CalibrationInstructionPart2 + "750Ω" + CalibrationUiText.CalibrationInstructionPart3);
                    CalibrationInstructionImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/Calibration/750Ohm_Input.png");
                    this.calibrationPoint = TorteVoCalibration.Calibrate750R;
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "11").PinDescription = "Res";
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = "Res";
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = "Res";
                    break;

                // Values 66 and 81 select the 12KΩ point, but the instruction and image use 10KΩ
                // as the applied value.
                case 66:
                case 81:
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInputDescriptionPart1 + "12KΩ & RTD-PT1000" + CalibrationUiText.CalibrationInputDescriptionPart2);
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInstructionPart1 + CalibrationUiText.CalibrationInstructionPart2 + "10KΩ" + CalibrationUiText.CalibrationInstructionPart3);
                    CalibrationInstructionImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/Calibration/10KOhm_Input.png");
                    this.calibrationPoint = TorteVoCalibration.Calibrate12KR;
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "11").PinDescription = "Res";
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = "Res";
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = "Res";
                    break;

                // Values 65 and 84 select the 1.5KΩ point, with the same three "Res" pins as the
                // other resistance cases.
                case 65:
                case 84:
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInputDescriptionPart1 + "1.5KΩ & RTD-PT200" + CalibrationUiText.CalibrationInputDescriptionPart2);
                    CalibrationInstructions.Add(CalibrationUiText.CalibrationInstructionPart1 + CalibrationUiText.CalibrationInstructionPart2 + "1.5KΩ" + CalibrationUiText.CalibrationInstructionPart3);
                    CalibrationInstructionImagePath = new Uri("pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/Calibration/1K5Ohm_Input.png");
                    this.calibrationPoint = TorteVoCalibration.Calibrate1K5R;
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "11").PinDescription = "Res";
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = "Res";
                    inputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = "Res";
                    break;

                // An unmatched value leaves calibrationPoint as it was, so a following Calibrate
                // sends the previous point.
                default:
                    break;
            }

        }
    }
}
