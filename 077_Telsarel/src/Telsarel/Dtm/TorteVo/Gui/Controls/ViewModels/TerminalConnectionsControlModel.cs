/*
 * Builds a terminal-wiring view from three device controls: five observable groups of four
 * terminals, an input wiring picture and a power-supply label. The constructor looks up the
 * sensor-type, three-wire-sensing and unit-type controls through the supplied accessor. It then
 * sets the label, fills the fixed terminal groups, picks the input picture and only then
 * subscribes to the controls' PropertyChanged events. After that, a change of sensor type or
 * three-wire sensing re-runs SetInputImage, and a unit-type change re-runs SetPowerSupplyLabel.
 * Both handlers then raise PropertyChanged with an empty name so bound views refresh. The input
 * pin descriptions are changed in place on the existing TerminalConnection objects; the
 * collections themselves are not replaced.
 */
using SydaRio.DtmManager.Gui.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.TorteVo.Gui.Controls.ViewModels
{
    /// <summary>
    /// Exposes only read-only public properties with private setters; each setter raises
    /// PropertyChanged with its property name so that bindings refresh.
    /// </summary>
    public class TerminalConnectionsControlModel : INotifyPropertyChanged
    {
        // Control objects
        private readonly ComboBoxControlViewModel sensorTypeControlViewModel;
        /// <summary>
        /// Read by SetInputImage only for RTD, resistance and potentiometer sensor types, where it
        /// chooses between the two-wire and three-wire wiring. Its change events go to the same
        /// handler as the sensor type control.
        /// </summary>
        private readonly CheckBoxControlViewModel threeWireSensingControlViewModel;
        /// <summary>
        /// The text in its Value chooses the power supply label. The constructor requires the
        /// accessor to return a TextBoxControlViewModel for "UnitType", because SetPowerSupplyLabel
        /// and AttachEventHandler dereference this field.
        /// </summary>
        private readonly TextBoxControlViewModel unitTypeControlViewModel;

        // Private data
        private Uri _inputImage;
        /// <summary>
        /// Assigned once in the constructor to the relay output picture; nothing in this class
        /// changes it afterwards.
        /// </summary>
        private Uri _outputImage;
        /// <summary>
        /// Holds the label chosen by SetPowerSupplyLabel; the power-supply terminals also receive
        /// this string when they are created.
        /// </summary>
        private string _powerSupplyLabel;
        /// <summary>
        /// Each of the five groups holds exactly four terminals, added in
        /// InitializeTerminalConnections; the pin lookups in SetInputImage and
        /// ResetInputTerminalConnections depend on those pins being present.
        /// </summary>
        private ObservableCollection<TerminalConnection> alarm1SignalGroup51to54;
        private ObservableCollection<TerminalConnection> alarm2SignalGroup41to44;
        private ObservableCollection<TerminalConnection> inputSignalGroup11to14;
        private ObservableCollection<TerminalConnection> inputSignalGroup21to24;
        private ObservableCollection<TerminalConnection> powerSupplySignalGroup61to64;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="controlDataAccess"></param>
        public TerminalConnectionsControlModel(Func<string, ControlViewModel> controlDataAccess)
        {
            // The collections must exist before InitializeTerminalConnections adds to them and
            // before SetInputImage looks pins up by number.
            this.inputSignalGroup11to14 = new ObservableCollection<TerminalConnection>();
            this.inputSignalGroup21to24 = new ObservableCollection<TerminalConnection>();
            this.alarm1SignalGroup51to54 = new ObservableCollection<TerminalConnection>();
            this.alarm2SignalGroup41to44 = new ObservableCollection<TerminalConnection>();
            this.powerSupplySignalGroup61to64 = new ObservableCollection<TerminalConnection>();            
            
            // Get the sensor type control
            sensorTypeControlViewModel = controlDataAccess("SensorType") as ComboBoxControlViewModel;

            // Get the three wire sensing control
            threeWireSensingControlViewModel = controlDataAccess("ThreeWireSensing") as CheckBoxControlViewModel;

            // Get the unit type control
            unitTypeControlViewModel = controlDataAccess("UnitType") as TextBoxControlViewModel;

            // Set the power supply label
            SetPowerSupplyLabel();

            // Initialize the terminal connections
            this.InitializeTerminalConnections();

            // Initialize the input image.
            InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/TerminalConnection/Current25mA_Input.png");
            // The order of steps matters here. The label is set first so that the power pins
            // receive a label rather than null. The terminals are created before SetInputImage so
            // that its FirstOrDefault lookups find their pins. If no sensor type is selected yet,
            // SetInputImage returns at once and the 25 mA picture set just above stays, together
            // with the initial pin texts, such as "<5A dc" on pin 23 and "0V in" on pin 24. The
            // event handlers are attached after all of this is built.
            this.SetInputImage();

            // Initialize the output image.
            _outputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/Act20PTerminalConnectionRealyOutputImage.png");

            // Attach event handler methods
            this.AttachEventHandler();
        }

        /// <summary>
        /// Event handler triggered by changes of dependent properties.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the alarm 1 signal group 51 to 54.
        /// </summary>
        public ObservableCollection<TerminalConnection> Alarm1SignalGroup51to54
        {
            get
            {
                return this.alarm1SignalGroup51to54;
            }
            private set
            {
                this.alarm1SignalGroup51to54 = value;
                this.NotifyPropertyChanged("Alarm1SignalGroup51to54");
            }
        }

        /// <summary>
        /// Gets the alarm 2 signal group 41 to 44.
        /// </summary>
        public ObservableCollection<TerminalConnection> Alarm2SignalGroup41to44
        {
            get
            {
                return this.alarm2SignalGroup41to44;
            }
            private set
            {
                this.alarm2SignalGroup41to44 = value;
                this.NotifyPropertyChanged("Alarm2SignalGroup41to44");
            }
        }

        /// <summary>
        /// Gets the input image.
        /// </summary>
        public Uri InputImage
        {
            get
            {
                return this._inputImage;
            }
            // Every branch of SetInputImage assigns through this setter, so bound views are
            // notified each time a picture is chosen, even when the same picture Uri is assigned
            // again.
            private set
            {
                this._inputImage = value;
                NotifyPropertyChanged("InputImage");
            }
        }

        /// <summary>
        /// Gets the input image path.
        /// </summary>
        public Uri InputImageSource
        {
            // Shares the _inputImage field with InputImage, so both properties always return the
            // same picture.
            get
            {
                return this._inputImage;
            }
            private set
            {
                this._inputImage = value;
                NotifyPropertyChanged("InputImage");
            }
        }

        /// <summary>
        /// Gets the input signals 11 to 14
        /// </summary>
        public ObservableCollection<TerminalConnection> InputSignalGroup11to14
        {
            get
            {
                return this.inputSignalGroup11to14;
            }
            private set
            {
                this.inputSignalGroup11to14 = value;
                this.NotifyPropertyChanged("InputSignalGroup11to14");
            }
        }

        /// <summary>
        /// gets the input signal group 21 to 24.
        /// </summary>
        public ObservableCollection<TerminalConnection> InputSignalGroup21to24
        {
            get
            {
                return this.inputSignalGroup21to24;
            }
            private set
            {
                this.inputSignalGroup21to24 = value;
                this.NotifyPropertyChanged("InputSignalGroup21to24");
            }
        }

        /// <summary>
        /// Gets the output image.
        /// </summary>
        public Uri OutputImage
        {
            get
            {
                return this._outputImage;
            }
            private set
            {
                this._outputImage = value;
                NotifyPropertyChanged("OutputImage");
            }
        }

        /// <summary>
        /// Gets the power supply label.
        /// </summary>
        public string PowerSupplyLabel
        {
            get
            {
                return this._powerSupplyLabel;
            }
            // Called by every branch of SetPowerSupplyLabel, so bound views are notified on each
            // unit-type change.
            private set
            {
                this._powerSupplyLabel = value;
                NotifyPropertyChanged("PowerSupplyLabel");
            }
        }

        /// <summary>
        /// Gets the power supply signals 61 to 64.
        /// </summary>
        public ObservableCollection<TerminalConnection> PowerSupplySignalGroup61to64
        {
            get
            {
                return this.powerSupplySignalGroup61to64;
            }
            private set
            {
                this.powerSupplySignalGroup61to64 = value;
                NotifyPropertyChanged("PowerSupplySignalGroup61to64");
            }
        }

        /// <summary>
        /// Attaches event handler methods.
        /// </summary>
        private void AttachEventHandler()
        {
            // The sensor type and three-wire sensing controls both feed this one handler because
            // either value changes the chosen picture and pin labels. The handler ignores which
            // property changed, so any PropertyChanged on these controls re-runs SetInputImage.
            this.sensorTypeControlViewModel.PropertyChanged += sensorTypeControlViewModel_PropertyChanged;
            this.threeWireSensingControlViewModel.PropertyChanged += sensorTypeControlViewModel_PropertyChanged;
            // Unit type changes affect only the power supply label and not the input picture.
            this.unitTypeControlViewModel.PropertyChanged += unitTypeControlViewModel_PropertyChanged;
        }

        /// <summary>
        /// Initializes the terminal connections.
        /// </summary>
        private void InitializeTerminalConnections()
        {
            // Most input pins start without a description. SetInputImage fills them according to
            // the sensor type, and ResetInputTerminalConnections needs all eight input pins to
            // exist, since a missing pin would make FirstOrDefault return null.
            this.inputSignalGroup11to14.Add(new TerminalConnection("11", null, "Input"));
            this.inputSignalGroup11to14.Add(new TerminalConnection("12", null, "Input"));
            this.inputSignalGroup11to14.Add(new TerminalConnection("13", null, "Input"));
            this.inputSignalGroup11to14.Add(new TerminalConnection("14", null, "Input"));

            this.inputSignalGroup21to24.Add(new TerminalConnection("21", null, "Input"));
            this.inputSignalGroup21to24.Add(new TerminalConnection("22", null, "Input"));
            // These two initial texts remain only while no sensor type is selected; the first
            // SetInputImage run that has a selection clears them through the reset.
            this.inputSignalGroup21to24.Add(new TerminalConnection("23", "<5A dc", "Input"));
            this.inputSignalGroup21to24.Add(new TerminalConnection("24", "0V in", "Input"));

            // The alarm groups are fixed: their descriptions are set here once and are never reset
            // or changed by the sensor logic.
            this.alarm2SignalGroup41to44.Add(new TerminalConnection("41", "Alarm 2 N/O", "Output"));
            this.alarm2SignalGroup41to44.Add(new TerminalConnection("42", "Alarm 2 Common", "Output"));
            this.alarm2SignalGroup41to44.Add(new TerminalConnection("43", "Alarm 2 Common", "Output"));
            this.alarm2SignalGroup41to44.Add(new TerminalConnection("44", "Alarm 2 N/C", "Output"));

            this.alarm1SignalGroup51to54.Add(new TerminalConnection("51", "Alarm 1 N/O", "Output"));
            this.alarm1SignalGroup51to54.Add(new TerminalConnection("52", "Alarm 1 Common", "Output"));
            this.alarm1SignalGroup51to54.Add(new TerminalConnection("53", "Alarm 1 Common", "Output"));
            this.alarm1SignalGroup51to54.Add(new TerminalConnection("54", "Alarm 1 N/C", "Output"));

            // The label string in effect at construction is passed in here. A later unit-type
            // change updates PowerSupplyLabel, but these calls are not repeated.
            this.powerSupplySignalGroup61to64.Add(new TerminalConnection("61", "Negative (-)", this._powerSupplyLabel));
            this.powerSupplySignalGroup61to64.Add(new TerminalConnection("62", "NC", this._powerSupplyLabel));
            this.powerSupplySignalGroup61to64.Add(new TerminalConnection("63", "Positive (+)", this._powerSupplyLabel));
            this.powerSupplySignalGroup61to64.Add(new TerminalConnection("64", "NC", this._powerSupplyLabel));
        }

        /// <summary>
        /// Forward the PropertyChanged event.
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(string info)
        {
            // Raising is skipped when no listener is attached, for example while the constructor
            // runs before any view has bound to this object.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Resets the pin description field.
        /// </summary>
        private void ResetInputTerminalConnections()
        {
            // Get the terminal connection:11
            this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "11").PinDescription = null;

            // Get the terminal connection:12
            this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "12").PinDescription = null;

            // Get the terminal connection:13
            this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = null;

            // Get the terminal connection:14
            this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = null;

            // Get the terminal connection:21
            this.InputSignalGroup21to24.FirstOrDefault(i => i.PinNumber == "21").PinDescription = null;

            // Get the terminal connection:22
            this.InputSignalGroup21to24.FirstOrDefault(i => i.PinNumber == "22").PinDescription = null;

            // Get the terminal connection:23
            this.InputSignalGroup21to24.FirstOrDefault(i => i.PinNumber == "23").PinDescription = null;

            // Get the terminal connection:24
            this.InputSignalGroup21to24.FirstOrDefault(i => i.PinNumber == "24").PinDescription = null;
        }

        /// <summary>
        /// Sets the appropriate input image.
        /// </summary>
        private void SetInputImage()
        {
            // With no selection the method returns before the reset, so the picture and the pin
            // texts keep their previous values instead of being cleared.
            if (this.sensorTypeControlViewModel.SelectedValue == null)
                return;

            // Read before the switch, but only the RTD, resistance and potentiometer cases use it.
            bool ThreeWireSensing = this.threeWireSensingControlViewModel.Value;
            // Casts the selection's Value to SignalTypes. A value that matches none of the cases
            // below still goes through the reset, so all eight input pins become blank while the
            // previous picture stays.
            SignalTypes value = (SignalTypes)this.sensorTypeControlViewModel.SelectedValue.Value;
            
            // Reset the input terminal connections
            this.ResetInputTerminalConnections();

            // Each case starts with all eight input pins blank and labels only the pins it names.
            // For example, Voltage_30V ends with pin 12 "<28Vdc", pin 14 "0V in" and the other six
            // input pins null.
            switch (value)
            {
                // All ten thermocouple types share one picture and the same "TC" and "0V in"
                // labels on pins 13 and 14.
                case SignalTypes.Thermocouple_J:
                case SignalTypes.Thermocouple_K:
                case SignalTypes.Thermocouple_R:
                case SignalTypes.Thermocouple_S:
                case SignalTypes.Thermocouple_T:
                case SignalTypes.Thermocouple_E:
                case SignalTypes.Thermocouple_B:
                case SignalTypes.Thermocouple_N:
                case SignalTypes.Thermocouple_L:
                case SignalTypes.Thermocouple_U:
                    // Set the input image.
                    InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/TerminalConnection/Thermocouple_Input.png");

                    // Get the terminal connection:13
                    this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = @"TC";

                    // Get the terminal connection:14
                    this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = @"0V in";
                    break;
                case SignalTypes.Voltage_600mV:
                    // Set the input image.
                    InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/TerminalConnection/Voltage150_600mV_Input.png");

                    // Get the terminal connection:13
                    this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = @"mV";

                    // Get the terminal connection:14
                    this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = @"0V in";
                    break;
                // The 150 mV range reuses the 150-600 mV picture and the "mV" label on pin 13.
                case SignalTypes.Voltage_150mV:
                    // Set the input image.
                    InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/TerminalConnection/Voltage150_600mV_Input.png");

                    // Get the terminal connection:13
                    this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = @"mV";

                    // Get the terminal connection:14
                    this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = @"0V in";
                    break;
                // The 300 V range is the only case that labels a pin in the 21 to 24 group
                // together with pin 14.
                case SignalTypes.Voltage_300V:
                    // Set the input image.
                    InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/TerminalConnection/Voltage300V_Input.png");

                    // Get the terminal connection:14
                    this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = @"0V in";

                    // Get the terminal connection:21
                    this.InputSignalGroup21to24.FirstOrDefault(i => i.PinNumber == "21").PinDescription = @"<300Vdc";
                    break;
                case SignalTypes.Voltage_30V:
                    // Set the input image.
                    InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/TerminalConnection/Voltage30V_Input.png");

                    // Get the terminal connection:12
                    this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "12").PinDescription = @"<28Vdc";

                    // Get the terminal connection:14
                    this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = @"0V in";
                    break;
                // Pin 23 gets back its "<5A dc" text, but pin 24 stays blank after the reset,
                // unlike its initial "0V in"; the 0 V label goes on pin 14 instead.
                case SignalTypes.Current_5A:
                    // Set the input image.
                    InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/TerminalConnection/Current5A_Input.png");

                    // Get the terminal connection:23
                    this.InputSignalGroup21to24.FirstOrDefault(i => i.PinNumber == "23").PinDescription = @"<5A dc";

                    // Get the terminal connection:14
                    this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = @"0V in";
                    break;
                case SignalTypes.Current_25mA:
                    // Set the input image.
                    InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/TerminalConnection/Current25mA_Input.png");

                    // Get the terminal connection:13
                    this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = @"mA";

                    // Get the terminal connection:14
                    this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = @"0V in";
                    break;
                case SignalTypes.RTD_PT100:
                case SignalTypes.RTD_PT1000:
                case SignalTypes.RTD_Ni120:
                case SignalTypes.RTD_Cu10:
                case SignalTypes.RTD_PT200:                
                    // Three-wire sensing adds the sense label on pin 13 and uses the three-wire
                    // picture; two-wire wiring uses only pins 11 and 14.
                    if (ThreeWireSensing)
                    {
                        // Set the input image.
                        InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/TerminalConnection/Resistance3Wire_Input.png");

                        // Get the terminal connection:11
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "11").PinDescription = @"RTD A";

                        // Get the terminal connection:13
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = @"RTDsense";

                        // Get the terminal connection:14
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = @"RDT B";
                    }
                    else
                    {
                        // Set the input image.
                        InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/TerminalConnection/Resistance2Wire_Input.png");

                        // Get the terminal connection:11
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "11").PinDescription = @"RTD A";

                        // Get the terminal connection:14
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = @"RDT B";
                    }
                    
                    break;
                // All three resistance ranges label every pin they use "Res", with the same
                // two-wire or three-wire choice as the RTD case.
                case SignalTypes.RES_750:
                case SignalTypes.RES_1k5:
                case SignalTypes.RES_12k:
                    if (ThreeWireSensing)
                    {
                        // Set the input image.
                        InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/TerminalConnection/Resistance3Wire_Input.png");

                        // Get the terminal connection:11
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "11").PinDescription = @"Res";

                        // Get the terminal connection:13
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = @"Res";

                        // Get the terminal connection:14
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = @"Res";
                    }
                    else
                    {
                        // Set the input image.
                        InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/TerminalConnection/Resistance2Wire_Input.png");

                        // Get the terminal connection:11
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "11").PinDescription = @"Res";

                        // Get the terminal connection:14
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = @"Res";
                    }

                    break;
                case SignalTypes.Potentiometer:
                    // Three-wire potentiometer wiring has its own picture with the wiper on pin
                    // 13; the two-wire case reuses the two-wire resistance picture.
                    if (ThreeWireSensing)
                    {
                        // Set the input image.
                        InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/TerminalConnection/Potentiometer_Input.png");

                        // Get the terminal connection:11
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "11").PinDescription = @"Pot A";

                        // Get the terminal connection:13
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "13").PinDescription = @"Pot Wiper";

                        // Get the terminal connection:14
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = @"Pot B";
                    }                    
                    else
                    {
                        // Set the input image.
                        InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Images/TerminalConnection/Resistance2Wire_Input.png");

                        // Get the terminal connection:11
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "11").PinDescription = @"Pot A";

                        // Get the terminal connection:14
                        this.InputSignalGroup11to14.FirstOrDefault(i => i.PinNumber == "14").PinDescription = @"Pot B";
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets the power supply label.
        /// </summary>
        private void SetPowerSupplyLabel()
        {
            // The AC text is checked first, so a value that contains both substrings gets the AC
            // label. A value containing only "2RCO-DC" gives "9-60VDC Power Supply", and any other
            // value gives the generic label.
            if (this.unitTypeControlViewModel.Value.Contains("2RCO-AC"))
            {
                this.PowerSupplyLabel = @"90-265VAC Power Supply";
            }
            else if (this.unitTypeControlViewModel.Value.Contains("2RCO-DC"))
            {
                this.PowerSupplyLabel = @"9-60VDC Power Supply";
            }
            else
            {
                this.PowerSupplyLabel = @"Power Supply";
            }
        }

        /// <summary>
        /// Eventhandler for the signal type changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sensorTypeControlViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Recomputes the picture and the input pins whenever the sensor type or three-wire
            // sensing control reports any property change.
            this.SetInputImage();
            // An empty property name tells listeners that all properties may have changed, so
            // bindings read every property again, including the terminal collections whose items
            // were changed in place.
            this.NotifyPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Eventhandler for the unit type changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void unitTypeControlViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Recomputes the label from the current unit type text on any property change of that
            // control.
            this.SetPowerSupplyLabel();
            // Raises the same refresh-all notification as the sensor handler, since
            // PowerSupplyLabel has already announced its own change.
            this.NotifyPropertyChanged(string.Empty);
        }
    }
}
