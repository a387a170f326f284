namespace Telsarel.Dtm.TorteVo.Shared.Definitions
{
    /// <summary>
    /// TorteVo Parameter Ids.
    /// </summary>
    public class ParameterIds
    {
        #region Input Definitions
        /// <summary>
        /// Sensor type
        /// </summary>
        public const string SensorType = "SensorType";

        /// <summary>
        /// Three wire sensing
        /// </summary>
        public const string ThreeWireSensing = "ThreeWireSensing";

        /// <summary>
        /// The burnout action
        /// </summary>
        public const string BurnoutAction = "BurnoutAction";

        /// <summary>
        /// The alarm1reset type
        /// </summary>
        public const string Alarm1ResetType = "Alarm1ResetType";

        /// <summary>
        /// The alarm1type
        /// </summary>
        public const string Alarm1Type = "Alarm1Type";

        /// <summary>
        /// The alarm1 Output type
        /// </summary>
        public const string Alarm1OutputType = "Alarm1OutputType";

        /// <summary>
        /// The alarm2reset type
        /// </summary>
        public const string Alarm2ResetType = "Alarm2ResetType";

        /// <summary>
        /// The alarm2type
        /// </summary>
        public const string Alarm2Type = "Alarm2Type";

        /// <summary>
        /// The alarm2 Output type
        /// </summary>
        public const string Alarm2OutputType = "Alarm2OutputType";

        /// <summary>
        /// The sinc filter adc
        /// </summary>
        public const string SincFilterADC = "SincFilterADC";

        /// <summary>
        /// The decimation adc
        /// </summary>
        public const string DecimationADC = "DecimationADC";

        /// <summary>
        /// The ip buffer adc
        /// </summary>
        public const string IpBufferADC = "IpBufferADC";

        /// <summary>
        /// The inhibit
        /// </summary>
        public const string Inhibit = "Inhibit";

        /// <summary>
        /// The reload from eeprom
        /// </summary>
        public const string ReloadFromEEPROM = "ReloadFromEEPROM";

        /// <summary>
        /// The alarm1 trip raw
        /// </summary>
        public const string Alarm1TripRaw = "Alarm1TripRaw";

        /// <summary>
        /// The alarm1 reset raw
        /// </summary>
        public const string Alarm1ResetRaw = "Alarm1ResetRaw";

        /// <summary>
        /// The alarm2 trip raw
        /// </summary>
        public const string Alarm2TripRaw = "Alarm2TripRaw";

        /// <summary>
        /// The alarm2 reset raw
        /// </summary>
        public const string Alarm2ResetRaw = "Alarm2ResetRaw";

        /// <summary>
        /// The alarm1 trip delay
        /// </summary>
        public const string Alarm1TripDelay = "Alarm1TripDelay";

        /// <summary>
        /// The alarm1 reset delay
        /// </summary>
        public const string Alarm1ResetDelay = "Alarm1ResetDelay";

        /// <summary>
        /// The alarm2 trip delay
        /// </summary>
        public const string Alarm2TripDelay = "Alarm2TripDelay";

        /// <summary>
        /// The alarm2 reset delay
        /// </summary>
        public const string Alarm2ResetDelay = "Alarm2ResetDelay";

        /// <summary>
        /// The maximum pot value
        /// </summary>
        public const string MaxPotValue = "MaxPotValue";


        /// <summary>
        /// The factory calibration data group
        /// </summary>
        public const string FactoryCalData = "FactoryCalData";

        /// <summary>
        /// The factory calibration data 300 v
        /// </summary>
        public const string FactoryCalData300V = "FactoryCalData300V";

        /// <summary>
        /// The factory calibration data 5 a
        /// </summary>
        public const string FactoryCalData5A = "FactoryCalData5A";

        /// <summary>
        /// The factory calibration data 25 ma
        /// </summary>
        public const string FactoryCalData25mA = "FactoryCalData25mA";

        /// <summary>
        /// The factory calibration data 12 kilo ohm
        /// </summary>
        public const string FactoryCalData12kOhm = "FactoryCalData12kOhm";

        /// <summary>
        /// The factory calibration data 1500 ohm
        /// </summary>
        public const string FactoryCalData1k5Ohm = "FactoryCalData1k5Ohm";

        /// <summary>
        /// The factory calibration data 750 ohm
        /// </summary>
        public const string FactoryCalData750Ohm = "FactoryCalData750Ohm";

        /// <summary>
        /// The factory calibration data 30v
        /// </summary>
        public const string FactoryCalData30V = "FactoryCalData30V";

        /// <summary>
        /// The factory calibration data 600 mv
        /// </summary>
        public const string FactoryCalData600mV = "FactoryCalData600mV";

        /// <summary>
        /// The factory calibration data 150 mv
        /// </summary>
        public const string FactoryCalData150mV = "FactoryCalData150mV";

        /// <summary>
        /// Group for calibration data parameters
        /// </summary>
        public const string CalData = "CalData";

        /// <summary>
        /// The calibration data 300v
        /// </summary>
        public const string CalData300V = "CalData300V";

        /// <summary>
        /// The calibration data 5 a
        /// </summary>
        public const string CalData5A = "CalData5A";

        /// <summary>
        /// The calibration data 25mA
        /// </summary>
        public const string CalData25mA = "CalData25mA";

        /// <summary>
        /// The calibration data 12 kilo ohm
        /// </summary>
        public const string CalData12kOhm = "CalData12kOhm";

        /// <summary>
        /// The calibration data 1500 ohm
        /// </summary>
        public const string CalData1k5Ohm = "CalData1k5Ohm";

        /// <summary>
        /// The calibration data 750 ohm
        /// </summary>
        public const string CalData750Ohm = "CalData750Ohm";

        /// <summary>
        /// The calibration data 30 v
        /// </summary>
        public const string CalData30V = "CalData30V";

        /// <summary>
        /// The calibration data 600 mv
        /// </summary>
        public const string CalData600mV = "CalData600mV";

        /// <summary>
        /// The calibration data 150 mv
        /// </summary>
        public const string CalData150mV = "CalData150mV";

        #endregion

        #region Identification Definitions
        /// <summary>
        /// Idtag
        /// </summary>
        public const string IdTag = "IdTag";

        /// <summary>
        /// User reference
        /// </summary>
        public const string UserReference = "UserReference";

        /// <summary>
        /// Unit type
        /// </summary>
        public const string UnitType = "UnitType";

        /// <summary>
        /// Serial number
        /// </summary>
        public const string SerialNumber = "SerialNumber";

        /// <summary>
        /// Version
        /// </summary>
        public const string Version = "Version";

        /// <summary>
        /// Hardware revision
        /// </summary>
        public const string HardwareRevision = "HardwareRevision";
        #endregion

        #region Output Definitions

        /// <summary>
        /// Alarm1Tripped
        /// </summary>
        public const string Alarm1Tripped = "Alarm1Tripped";

        /// <summary>
        /// Alarm2Tripped
        /// </summary>
        public const string Alarm2Tripped = "Alarm2Tripped";

        /// <summary>
        /// CJCTemperature
        /// </summary>
        public const string CJCTemperature = "CJCTemperature";

        /// <summary>
        /// RawInputValue
        /// </summary>
        public const string RawInputValue = "RawInputValue";

        /// <summary>
        /// Alarm 1 Trip
        /// </summary>
        public const string Alarm1Trip = "Alarm1Trip";

        /// <summary>
        /// Alarm 1 Hysteresis
        /// </summary>
        public const string Alarm1Hysteresis = "Alarm1Hysteresis";

        /// <summary>
        /// Alarm 1 High
        /// </summary>
        public const string Alarm1High = "Alarm1High";

        /// <summary>
        /// Alarm 1 Low
        /// </summary>
        public const string Alarm1Low = "Alarm1Low";

        /// <summary>
        /// Alarm 2 Trip
        /// </summary>
        public const string Alarm2Trip = "Alarm2Trip";

        /// <summary>
        /// Alarm 2 Hysteresis
        /// </summary>
        public const string Alarm2Hysteresis = "Alarm2Hysteresis";

        /// <summary>
        /// Alarm 2 High
        /// </summary>
        public const string Alarm2High = "Alarm2High";

        /// <summary>
        /// Alarm 2 Low
        /// </summary>
        public const string Alarm2Low = "Alarm2Low";

        /// <summary>
        /// The input value
        /// </summary>
        public const string InputValue = "InputValue";

        /// <summary>
        /// The alarm2 same as alarm1
        /// </summary>
        public const string Alarm2SameAsAlarm1 = "Alarm2SameAsAlarm1";

        /// <summary>
        /// The alarm status for alarm 1
        /// </summary>
        public const string Alarm1Status = "Alarm1Status";

        /// <summary>
        /// The alarm status for alarm 2
        /// </summary>
        public const string Alarm2Status = "Alarm2Status";
        #endregion

        /// <summary>
        /// OrderNumber
        /// </summary>
        public const string OrderNumber = "OrderNumber";
        #region Constructors
        /// <summary>
        /// The private constructor keeps callers from creating instances; the class only groups
        /// constant identifiers. Because these are const strings, their values are copied into
        /// every assembly that references them at compile time. Changing a value therefore takes
        /// effect only after those assemblies are rebuilt. The values are also used as keys and
        /// comparands elsewhere: the calibration identifiers key the reference-point dictionary and
        /// are stored in the sensor-type mappings, and ThreeWireSensing and Inhibit select On/Off
        /// text. Renaming a value changes what those lookups match, and giving two identifiers the
        /// same value would make them indistinguishable, or collide as dictionary keys. The
        /// FactoryCalData identifiers mirror the CalData set range by range, so a new calibration
        /// range needs an identifier in both groups. CalData and FactoryCalData themselves name
        /// groups rather than single values.
        /// </summary>
        private ParameterIds()
        {
        }
        #endregion
    }
}
