/*
 * Drives a terminal wiring display by keeping five two-pin groups of TerminalConnectionPinDetails
 * and an image URI, and rewriting both whenever the sensor type code or the three-wire flag is
 * set. The constructor builds the groups with fixed pin numbers 11/12 through 51/52, and every
 * later lookup finds pins by those numbers. Each setter calls SetInputImage, which first blanks
 * the six input pin descriptions and then fills in only the pins the selected sensor uses. Pin
 * label changes reach the view through each pin's own PropertyChanged, because the view model
 * raises its own event only for InputImage.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.TerminalConnection
{
    public class Act20pPriveLorTerminalConnectionControlViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Pack URI of the wiring image for the current selection, assigned by Initialize and by
        /// every branch of SetInputImage.
        /// </summary>
        private Uri _inputImageUri;
        /// <summary>
        /// Numeric sensor type code; SetInputImage groups the codes it recognises, and any other
        /// value falls to the 25 mA layout.
        /// </summary>
        private int _selectedSensorType;
        private bool _threeWireSensing;

        /// <summary>
        /// Initialize puts two pins in each group; the FirstOrDefault lookups in this class throw
        /// NullReferenceException if a group no longer holds one of its pins.
        /// </summary>
        public ObservableCollection<TerminalConnectionPinDetails> InputSignalGroup11To12 { get; set; }
        public ObservableCollection<TerminalConnectionPinDetails> InputSignalGroup21To22 { get; set; }
        public ObservableCollection<TerminalConnectionPinDetails> InputSignalGroup31To32 { get; set; }
        public ObservableCollection<TerminalConnectionPinDetails> PowerSupplySignalGroup41To42 { get; set; }
        public ObservableCollection<TerminalConnectionPinDetails> AlarmOpenCollectorOutputGroup51To52 { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Initialize runs before any handler can subscribe, so the InputImage notification it
        /// raises reaches nobody and a view reads the initial image when it binds.
        /// </summary>
        public Act20pPriveLorTerminalConnectionControlViewModel()
        {
            Initialize();
        }

        public Uri InputImage
        {
            get { return _inputImageUri; }
            // Only this class chooses the image, and each assignment notifies even when the URI is
            // unchanged.
            private set
            {
                _inputImageUri = value;
                NotifyPropertyChanged("InputImage");
            }
        }

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Sets up the default 25 mA layout, with pin 11 labelled mA and pin 12 labelled 0V in to
        /// match the image, while groups 21-22 and 31-32 start unlabelled.
        /// </summary>
        private void Initialize()
        {
            InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.Act20pPriveLor.Gui;component/Images/25mAInput.png");

            InputSignalGroup11To12 = new ObservableCollection<TerminalConnectionPinDetails>();
            InputSignalGroup21To22 = new ObservableCollection<TerminalConnectionPinDetails>();
            InputSignalGroup31To32 = new ObservableCollection<TerminalConnectionPinDetails>();

            PowerSupplySignalGroup41To42 = new ObservableCollection<TerminalConnectionPinDetails>();
            AlarmOpenCollectorOutputGroup51To52 = new ObservableCollection<TerminalConnectionPinDetails>();

            InputSignalGroup11To12.Add(new TerminalConnectionPinDetails("11", "mA", "Input"));
            InputSignalGroup11To12.Add(new TerminalConnectionPinDetails("12", "0V in", "Input"));

            InputSignalGroup21To22.Add(new TerminalConnectionPinDetails("21", null, "Input"));
            InputSignalGroup21To22.Add(new TerminalConnectionPinDetails("22", null, "Input"));

            InputSignalGroup31To32.Add(new TerminalConnectionPinDetails("31", null, "Input"));
            InputSignalGroup31To32.Add(new TerminalConnectionPinDetails("32", null, "Input"));

            // Supply and alarm labels are fixed here, because the reset and SetInputImage touch
            // only the three input groups.
            PowerSupplySignalGroup41To42.Add(new TerminalConnectionPinDetails("41", "Loop -ve", "Supply Voltage (11-60Vdc)"));
            PowerSupplySignalGroup41To42.Add(new TerminalConnectionPinDetails("42", "Loop +ve", "Supply Voltage (11-60Vdc)"));

            AlarmOpenCollectorOutputGroup51To52.Add(new TerminalConnectionPinDetails("51", "Alarm -ve", "Alarm Open Collector"));
            AlarmOpenCollectorOutputGroup51To52.Add(new TerminalConnectionPinDetails("52", "Alarm +ve", "Alarm Open Collector"));
        }

        /// <summary>
        /// Clears the descriptions of all six input pins so SetInputImage starts from a blank
        /// state; each clear raises that pin's PinDescription change.
        /// </summary>
        private void ResetInputTerminalConnectionPinDetails()
        {
            //Group 11-12
            InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "11").PinDescription = null;
            InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "12").PinDescription = null;

            //Group 21-22
            InputSignalGroup21To22.FirstOrDefault(i => i.PinNumber == "21").PinDescription = null;
            InputSignalGroup21To22.FirstOrDefault(i => i.PinNumber == "22").PinDescription = null;

            //Group 31-32
            InputSignalGroup31To32.FirstOrDefault(i => i.PinNumber == "31").PinDescription = null;
            InputSignalGroup31To32.FirstOrDefault(i => i.PinNumber == "32").PinDescription = null;
        }

        /// <summary>
        /// Has no change notification of its own, and setting it, even to the same value, re-runs
        /// SetInputImage; for example, setting 17 labels pin 11 mV and shows the mV image.
        /// </summary>
        public int SelectedSensorType
        {
            get { return _selectedSensorType; }
            set
            {
                _selectedSensorType = value;
                SetInputImage();
            }
        }

        /// <summary>
        /// Alters the result only for the resistance codes 64 to 68, 81, 84 and 85; for any other
        /// code the rebuild produces the same labels and image.
        /// </summary>
        public bool ThreeWireSensing
        {
            get { return _threeWireSensing; }
            set
            {
                _threeWireSensing = value;
                SetInputImage();
            }
        }

        /// <summary>
        /// Maps the current code and wiring flag to pin labels and an image. Every branch assigns
        /// InputImage and returns, so one layout applies per call. Pin 12 gets a label in every
        /// branch, and pins outside the chosen layout stay null after the reset.
        /// </summary>
        private void SetInputImage()
        {
            // Must run first, because the branches below set only the pins they use; without it,
            // labels from the previous selection would remain.
            ResetInputTerminalConnectionPinDetails();

            //Input Selected
            switch (_selectedSensorType)
            {
                #region Thermo Couple

                // Codes 0 to 9 share one thermocouple layout, with TC on pin 11 and 0V in on pin
                // 12.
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
                    {
                        InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "11").PinDescription = "TC";
                        InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "12").PinDescription = "0V in";
                        InputImage =
                            new Uri(@"pack://application:,,,/Telsarel.Dtm.Act20pPriveLor.Gui;component/Images/ThermoCoupleInput.png");
                        return;
                    }

                #endregion Thermo Couple

                #region mA, mV, V, mA Input

                // Codes 17 and 19 use the mV layout on pins 11 and 12.
                case 17:
                case 19:
                    {
                        InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "11").PinDescription = "mV";
                        InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "12").PinDescription = "0V in";
                        InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.Act20pPriveLor.Gui;component/Images/600_150mVInput.png");
                        return;
                    }
                case 33:
                case 35:
                    {
                        // The voltage goes on pin 22 with the return on pin 12, so pin 11 stays
                        // blank after the reset.
                        InputSignalGroup21To22.FirstOrDefault(i => i.PinNumber == "22").PinDescription = "<28V";
                        InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "12").PinDescription = "0V in";
                        InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.Act20pPriveLor.Gui;component/Images/12_28VInput.png");
                        return;
                    }
                case 37:
                case 38:
                    {
                        // Codes 37 and 38 label pin 31, with pin 12 as the return.
                        InputSignalGroup31To32.FirstOrDefault(i => i.PinNumber == "31").PinDescription = "<300V";
                        InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "12").PinDescription = "0V in";
                        InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.Act20pPriveLor.Gui;component/Images/300VInput.png");
                        return;
                    }
                case 48:
                    {
                        // Code 48 labels pin 32 and uses pin 12 as the return.
                        InputSignalGroup31To32.FirstOrDefault(i => i.PinNumber == "32").PinDescription = "<5A dc";
                        InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "12").PinDescription = "0V in";
                        InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.Act20pPriveLor.Gui;component/Images/5AInput.png");
                        return;
                    }
                case 49:
                    {
                        // Code 49 produces the same labels and image as the default branch.
                        InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "11").PinDescription = "mA";
                        InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "12").PinDescription = "0V in";
                        InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.Act20pPriveLor.Gui;component/Images/25mAInput.png");
                        return;
                    }
                case 112:
                case 116:
                    {
                        // Codes 112 and 116 reuse the 300V image but put a different limit text on
                        // pin 31.
                        InputSignalGroup31To32.FirstOrDefault(i => i.PinNumber == "31").PinDescription = "<250V dc/ac";
                        InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "12").PinDescription = "0V in";
                        InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.Act20pPriveLor.Gui;component/Images/300VInput.png");
                        return;
                    }
                #endregion mA, mV, V, mA Input

                #region POT

                // Code 96 uses three pins, with 21 and 12 as the track ends and 11 as the wiper.
                case 96:
                    {
                        InputSignalGroup21To22.FirstOrDefault(i => i.PinNumber == "21").PinDescription = @"POT A";
                        InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "11").PinDescription = @"POT Wiper";
                        InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "12").PinDescription = @"POT B";
                        InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.Act20pPriveLor.Gui;component/Images/Potentiometer.png");
                        return;
                    }

                #endregion POT

                #region Resistance Input

                case 64:
                case 65:
                case 66:
                case 67:
                case 68:
                case 81:
                case 84:
                case 85:
                    {
                        // Three-wire sensing adds a sense label on pin 11, while two-wire leaves
                        // pin 11 blank; for example, code 64 with ThreeWireSensing false labels
                        // pins 21 and 12 and shows the two-wire image.
                        if (ThreeWireSensing)
                        {
                            InputSignalGroup21To22.FirstOrDefault(i => i.PinNumber == "21").PinDescription = @"RES/RTD A";
                            InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "11").PinDescription = @"RES/RTD B SENSE";
                            InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "12").PinDescription = @"RES/RTD B";
                            InputImage =
                                new Uri(@"pack://application:,,,/Telsarel.Dtm.Act20pPriveLor.Gui;component/Images/Resistance3Wire.png");
                        }
                        else
                        {
                            InputSignalGroup21To22.FirstOrDefault(i => i.PinNumber == "21").PinDescription = @"RES/RTD A";
                            InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "12").PinDescription = @"RES/RTD B";
                            InputImage =
                                new Uri(@"pack://application:,,,/Telsarel.Dtm.Act20pPriveLor.Gui;component/Images/Resistance2Wire.png");
                        }
                        return;
                    }

                #endregion Resistance Input

                //Default to 25mA Input
                default:
                    {
                        // Any code not listed above, including negative values and gaps such as 10
                        // to 16, falls back to the same 25 mA layout that Initialize shows.
                        InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "11").PinDescription = "mA";
                        InputSignalGroup11To12.FirstOrDefault(i => i.PinNumber == "12").PinDescription = "0V in";
                        InputImage = new Uri(@"pack://application:,,,/Telsarel.Dtm.Act20pPriveLor.Gui;component/Images/25mAInput.png");
                        return;
                    }
            }
        }
    }
}
