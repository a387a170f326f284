/*
 * Holds the parameter set of a measuring device with a frequency, speed or period input and an
 * analog output as change-notifying properties, each bound by a DataItem key to an entry of the
 * data model given to the base class. Every setter passes its field, the new value and the
 * property name to the base OnPropertyChanged. CustomProcessing then receives a property name and
 * switches on it to validate paired limits, write error texts and bounds into CoreDataProperties,
 * switch the visibility of the input filter item and split the two diagnostic status words into
 * single flags. Three private helpers serve that switch: two pick a minimum spacing for limit
 * pairs from the size of a value, and one decides from unit, pulse count and range whether the
 * input filter is offered. CoreDataProperties, looked up by property name, is the state all of
 * these read and write.
 */
using Telsarel.Act20mFrqAoDtm.Dtm.DataAccess.Properties;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Attributes;
using System;
using System.Collections;

namespace Telsarel.Act20mFrqAoDtm.Dtm.DataAccess
{
    /// <summary>
    /// Derives from CoreParameterData with itself as the type argument and overrides only
    /// CustomProcessing. The storage, notification and the per-property data items it writes to all
    /// come from the base class and the data model resource handed to its constructor.
    /// </summary>
    public class Act20mFreqAoData : CoreParameterData<Act20mFreqAoData>
    {
        /// <summary>
        /// Device number
        /// </summary>
        private int _deviceNumber = 0;

        /// <summary>
        /// Device version
        /// </summary>
        private byte _deviceVersion = 0;

        /// <summary>
        /// Device variant
        /// </summary>
        private int _deviceVariant = 0;

        /// <summary>
        /// Device serial number
        /// </summary>
        private uint _deviceSerialNumber = 0;

        /// <summary>
        /// Device order number
        /// </summary>
        private string _deviceOrderNumber;

        /// <summary>
        /// Input type
        /// </summary>
        private int _inputType = 0;

        /// <summary>
        /// Impedance
        /// </summary>
        private int _impedance = 0;

        /// <summary>
        /// Sensor supply
        /// </summary>
        private float _sensorSupply = 0;

        /// <summary>
        /// Trigger current low
        /// </summary>
        private float _triggerCurrLo = 0;

        /// <summary>
        /// Trigger current high
        /// </summary>
        private float _triggerCurrHi = 0;

        /// <summary>
        /// Trigger voltage low
        /// </summary>
        private float _triggerVoltLo = 0;

        /// <summary>
        /// Trigger voltage high
        /// </summary>
        private float _triggerVoltHi = 0;

        /// <summary>
        /// Input unit
        /// </summary>
        private int _inputUnit = 0;

        /// <summary>
        /// Enable input filter
        /// </summary>
        private int _enableInputFilter = 0;

        /// <summary>
        /// Input function
        /// </summary>
        private int _inputFunction = 0;

        /// <summary>
        /// Measurement range low 
        /// </summary>
        private float _inputRangeLo = 0.0f;

        /// <summary>
        /// Measurement range high
        /// </summary>
        private float _inputRangeHi = 0.0f;

        /// <summary>
        /// Enable low limit
        /// </summary>
        private int _enableLowLimit = 0;

        /// <summary>
        /// Enable high limit
        /// </summary>
        private int _enableHighLimit = 0;

        /// <summary>
        /// Low limit
        /// </summary>
        private float _lowLimit = 0.0f;

        /// <summary>
        /// High limit
        /// </summary>
        private float _highLimit = 0;

        /// <summary>
        /// Sqrt low cut off
        /// </summary>
        private int _sqrtLowCutOff;

        /// <summary>
        /// Sqrt pt low
        /// </summary>
        private float _sqrtPtLo = 0;

        /// <summary>
        /// Sqrt pt high 
        /// </summary>
        private float _sqrtPtHi = 0;

        /// <summary>
        /// Sqrt cut point 
        /// </summary>
        private float _sqrtCutOffPt = 0;

        /// <summary>
        /// Pulse per revolution
        /// </summary>
        private ushort _pulsesPerRevolution = 0;

        /// <summary>
        /// Display unit
        /// </summary>
        private int _displayUnit = 0;

        /// <summary>
        /// Display decimal point
        /// </summary>
        private int _decimalPoint;

        /// <summary>
        /// Display lo
        /// </summary>
        private float _displayLo = 0;

        /// <summary>
        /// Display hi
        /// </summary>
        private float _displayHigh = 0;

        /// <summary>
        /// Display response time
        /// </summary>
        private ushort _displayResponseTime;

        /// <summary>
        /// Output type
        /// </summary>
        private int _outputType;

        /// <summary>
        /// Output voltage range
        /// </summary>
        private int _outputVoltageRange = 0;

        /// <summary>
        /// Output current range
        /// </summary>
        private int _outputCurrentRange = 0;

        /// <summary>
        /// Sensor error action
        /// </summary>
        private int _sensorErrorAction = 0;

        /// <summary>
        /// Analog output error (low)
        /// </summary>
        private int _aoutErrLow;

        /// <summary>
        /// Anallog output error (high)
        /// </summary>
        private int _aoutErrHigh;

        /// <summary>
        /// Output response time
        /// </summary>
        private float _outResponseTime;

        /// <summary>
        /// Output power on delay
        /// </summary>
        private float _outPowerOnDelay;

        /// <summary>
        /// Contrast
        /// </summary>
        private byte _contrast = 0;

        /// <summary>
        /// Back light
        /// </summary>
        private byte _backlight = 0;

        /// <summary>
        /// Tag text
        /// </summary>
        private string _tagText;

        /// <summary>
        /// Line function
        /// </summary>
        private int _lineFunction;

        /// <summary>
        /// Enable password
        /// </summary>
        private int _enablePassword = 0;

        /// <summary>
        /// Language
        /// </summary>
        private int _language = 0;

        /// <summary>
        /// Calibration low limit
        /// </summary>
        private float _calibRangeMin = 0.0f;

        /// <summary>
        /// Calibration high limit
        /// </summary>
        private float _calibRangeMax = 0.0f;

        /// <summary>
        /// Input low
        /// </summary>
        private float _calibPointMin = 0.0f;

        /// <summary>
        /// Input high
        /// </summary>
        private float _calibPointMax = 0.0f;

        /// <summary>
        /// Use calibration
        /// </summary>
        private int _useCalib = 0;

        /// <summary>
        /// Real input value
        /// </summary>
        private float _realInputValue = 0;

        /// <summary>
        /// Input value
        /// </summary>
        private float _inputValue = 0;

        /// <summary>
        /// Relative input value
        /// </summary>
        private float _relativeInputValue = 0;

        /// <summary>
        /// Analog output value
        /// </summary>
        private float _analogOutputValue = 0;

        /// <summary>
        /// Display value int
        /// </summary>
        private short _displayValueInt = 0;

        /// <summary>
        /// Display value float
        /// </summary>
        private float _displayValue = 0;

        /// <summary>
        /// Measurement status
        /// </summary>
        private ushort _measurementStatus = 0;

        /// <summary>
        /// System error status
        /// </summary>
        private ushort _systemErrorStatus = 0;

        /// <summary>
        /// Process input limit low error
        /// </summary>
        private bool _processInputLimitErrorLo = false;

        /// <summary>
        /// Process input limit high error
        /// </summary>
        private bool _processInputLimitErrorHi = false;

        /// <summary>
        /// Process output underrange
        /// </summary>
        private bool _processOutputUnderrange = false;

        /// <summary>
        /// Process output overrange
        /// </summary>
        private bool _processOutputOverrange = false;

        /// <summary>
        /// Process prog mode
        /// </summary>
        private bool _processProgMode = false;

        /// <summary>
        /// Process config locked
        /// </summary>
        private bool _processConfigLocked = false;

        /// <summary>
        /// Digital input state
        /// </summary>
        private bool _digitalInputState = false;

        /// <summary>
        /// Input under range
        /// </summary>
        private bool _inputUnderRange = false;

        /// <summary>
        /// Input over range
        /// </summary>
        private bool _inputOverRange = false;

        /// <summary>
        /// Input sensor error broken
        /// </summary>
        private bool inputSensorErrorBroken = false;

        /// <summary>
        /// Input sensor error short
        /// </summary>
        private bool _inputSensorErrorShort = false;

        /// <summary>
        /// Input sensor error supply
        /// </summary>
        private bool _inputSensorSupplyOverload = false;

        /// <summary>
        /// Display under range
        /// </summary>
        private bool _displayUnderrange = false;

        /// <summary>
        /// Display over range
        /// </summary>
        private bool _displayOverrange = false;

        /// <summary>
        /// Input error
        /// </summary>
        private bool _inputError = false;

        /// <summary>
        /// Ram error
        /// </summary>
        private bool _ramError = false;

        /// <summary>
        /// Config error
        /// </summary>
        private bool _configError = false;

        /// <summary>
        /// Internal flash error
        /// </summary>
        private bool _internalFlashError = false;

        /// <summary>
        /// External flash error
        /// </summary>
        private bool _externalFlashError = false;

        /// <summary>
        /// Output error
        /// </summary>
        private bool _outputError = false;

        /// <summary>
        /// Supply error
        /// </summary>
        private bool _supplyError = false;

        /// <summary>
        /// Input com error
        /// </summary>
        private bool _inputcomError = false;

        /// <summary>
        /// Eeprom error
        /// </summary>
        private bool _eepromError = false;

        /// <summary>
        /// Config warning
        /// </summary>
        private bool _configWarning = false;

        /// <summary>
        /// Simulation configuration
        /// </summary>
        private int _simulationConfiguration = 0;

        /// <summary>
        /// Simulation input value
        /// </summary>
        private float _simulationInputValue = 0;

        /// <summary>
        /// Simulation analog output value
        /// </summary>
        private float _simulationAnalogOutputValue = 0;

        /// <summary>
        /// Simulation time out 
        /// </summary>
        private float _simulationTimeOut = 0.0f;

        /// <summary>
        /// Upper bound for TagText checked in CustomProcessing. A tag of six characters passes, a
        /// seventh character sets the length error, and this number is also inserted into that
        /// error text.
        /// </summary>
        private const byte MaxAllowedCharactersForTag = 6;

        /// <summary>
        /// Minimum gap between TriggerCurrHi and TriggerCurrLo as printed in the error message. The
        /// comparison itself uses the literal 0.2m, so the shown value and the tested value are
        /// held in two separate places.
        /// </summary>
        private const float TriggerCurrentHysteresis = 0.2f;
        /// <summary>
        /// Same role for the trigger voltage pair: 0.05 is printed in the message, while the check
        /// compares against the literal 0.05m.
        /// </summary>
        private const float TriggerVoltageHysteresis = 0.05f;

        /// <summary>
        /// Cap for InputRangeLo in Rpm mode, 10 below RpmInputRangeHiMax. It is combined with
        /// 6000000 divided by PulsesPerRevolution, and the lower of the two wins. With one pulse
        /// per revolution the low cap is 99990 and the high cap is 100000. From 61 pulses on, both
        /// caps equal the quotient, for example 98360 for 61.
        /// </summary>
        private const float RpmInputRangeLoMax = 99990;
        /// <summary>
        /// Cap for InputRangeHi and HighLimit in Rpm mode. getFormattedValuesForTimeInput also uses
        /// it as the boundary where the spacing steps from 10 to 100.
        /// </summary>
        private const float RpmInputRangeHiMax = 100000;

        #region Constructor

        /// <summary>
        /// Initializes a new instance with the device data model
        /// </summary>
        public Act20mFreqAoData()
            : base(Resources.Datamodel)
        {
            // Assigns through the property rather than the field, so this value passes through
            // OnPropertyChanged like any later change. The text holds two lines split by a
            // newline, and nothing in this class parses or reads it back.
            DeviceOrderNumber = "Screw-2825020000,PUSH IN-2825450000\nX Screw-S2825130000,X PUSH IN-P2825340000";
        }

        #endregion

        #region Properties


        #region Common
        #region InfoCommon

        /// <summary>
        /// Device number
        /// </summary>
        [DataItem("di_device_number")]
        public int DeviceNo
        {
            get { return _deviceNumber; }
            set { OnPropertyChanged(ref _deviceNumber, value, nameof(DeviceNo)); }
        }

        /// <summary>
        /// Device version
        /// </summary>
        [DataItem("di_device_version")]
        public byte DeviceVersion
        {
            get { return _deviceVersion; }
            set { OnPropertyChanged(ref _deviceVersion, value, nameof(DeviceVersion)); }
        }

        /// <summary>
        /// Device variant
        /// </summary>
        [DataItem("di_device_variant")]
        public int DeviceVariant
        {
            get { return _deviceVariant; }
            set { OnPropertyChanged(ref _deviceVariant, value, nameof(DeviceVariant)); }
        }

        /// <summary>
        /// Device serial number
        /// </summary>
        [DataItem("di_device_serialNumber")]
        public uint DeviceSerialNumber
        {
            get { return _deviceSerialNumber; }
            set { OnPropertyChanged(ref _deviceSerialNumber, value, nameof(DeviceSerialNumber)); }
        }

        /// <summary>
        /// Device order number
        /// </summary>
        [DataItem("di_device_orderNumber")]
        public string DeviceOrderNumber
        {
            // Starts as the constant text from the constructor. No case in CustomProcessing
            // handles it.
            get { return _deviceOrderNumber; }
            set { OnPropertyChanged(ref _deviceOrderNumber, value, nameof(DeviceOrderNumber)); }
        }

        #endregion InfoCommon

        #region FreqInputOption

        /// <summary>
        /// Input type
        /// </summary>
        [DataItem("di_input_type")]
        public int InputType
        {
            // No case in CustomProcessing reacts to InputType, so changing it updates no other
            // item in this class.
            get { return _inputType; }
            set { OnPropertyChanged(ref _inputType, value, nameof(InputType)); }
        }

        /// <summary>
        /// Impedance
        /// </summary>
        [DataItem("di_impedance")]
        public int Impedance
        {
            get { return _impedance; }
            set { OnPropertyChanged(ref _impedance, value, nameof(Impedance)); }
        }

        /// <summary>
        /// Sensor supply
        /// </summary>
        [DataItem("di_sensor_supply")]
        public float SensorSupply
        {
            get { return _sensorSupply; }
            set { OnPropertyChanged(ref _sensorSupply, value, nameof(SensorSupply)); }
        }

        /// <summary>
        /// Trigger current low
        /// </summary>
        [DataItem("di_trigger_currLo")]
        public float TriggerCurrLo
        {
            // Paired with TriggerCurrHi. A change to either one runs a check that needs
            // TriggerCurrHi to be at least 0.2 above this value.
            get { return _triggerCurrLo; }
            set { OnPropertyChanged(ref _triggerCurrLo, value, nameof(TriggerCurrLo)); }
        }

        /// <summary>
        /// Trigger current high
        /// </summary>
        [DataItem("di_trigger_currHi")]
        public float TriggerCurrHi
        {
            get { return _triggerCurrHi; }
            set { OnPropertyChanged(ref _triggerCurrHi, value, nameof(TriggerCurrHi)); }
        }

        /// <summary>
        /// Trigger voltage low
        /// </summary>
        [DataItem("di_trigger_voltLo")]
        public float TriggerVoltLo
        {
            // Paired with TriggerVoltHi. A change to either one runs a check that needs
            // TriggerVoltHi to be at least 0.05 above this value.
            get { return _triggerVoltLo; }
            set { OnPropertyChanged(ref _triggerVoltLo, value, nameof(TriggerVoltLo)); }
        }

        /// <summary>
        /// Trigger voltage high
        /// </summary>
        [DataItem("di_trigger_voltHi")]
        public float TriggerVoltHi
        {
            get { return _triggerVoltHi; }
            set { OnPropertyChanged(ref _triggerVoltHi, value, nameof(TriggerVoltHi)); }
        }

        #endregion FreqInputOption

        #region InputConfiguration

        /// <summary>
        /// Input unit
        /// </summary>
        [DataItem("di_input_unit")]
        public int InputUnit
        {
            // Compared with CoreEnumeration.InputUnit Hz, Rpm and Sec. It selects which spacing
            // helper the range and limit checks use and sets the stop value for the input filter.
            // In Rpm mode a change also recomputes the maxima of InputRangeLo, InputRangeHi and
            // HighLimit.
            get { return _inputUnit; }
            set { OnPropertyChanged(ref _inputUnit, value, nameof(InputUnit)); }
        }

        /// <summary>
        /// Enable input filter
        /// </summary>
        [DataItem("di_enable_inputFilter")]
        public int EnableInputFilter
        {
            // Its value is not checked in this class. Only the Visible flag of its data item is
            // switched, by setVisibilityStatusOfInputFilter.
            get { return _enableInputFilter; }
            set { OnPropertyChanged(ref _enableInputFilter, value, nameof(EnableInputFilter)); }
        }

        /// <summary>
        /// Input function
        /// </summary>
        [DataItem("di_input_function")]
        public int InputFunction
        {
            get { return _inputFunction; }
            set { OnPropertyChanged(ref _inputFunction, value, nameof(InputFunction)); }
        }

        /// <summary>
        /// Measurement range low 
        /// </summary>
        [DataItem("di_input_rangelo")]
        public float InputRangeLo
        {
            // After a valid range edit this value becomes the Min of InputValue and
            // RealInputValue. It is also the largest value LowLimit may take.
            get { return _inputRangeLo; }
            set { OnPropertyChanged(ref _inputRangeLo, value, nameof(InputRangeLo)); }
        }

        /// <summary>
        /// Measurement range high
        /// </summary>
        [DataItem("di_input_rangeHi")]
        public float InputRangeHi
        {
            // After a valid range edit this value becomes the Max of InputValue and
            // RealInputValue. It is also the smallest value HighLimit may take.
            get { return _inputRangeHi; }
            set { OnPropertyChanged(ref _inputRangeHi, value, nameof(InputRangeHi)); }
        }

        /// <summary>
        /// Enable low limit 
        /// </summary>
        [DataItem("di_enableLowLimit")]
        public int EnableLowLimit
        {
            get { return _enableLowLimit; }
            set { OnPropertyChanged(ref _enableLowLimit, value, nameof(EnableLowLimit)); }
        }

        /// <summary>
        /// Enable high limit
        /// </summary>
        [DataItem("di_enableHighLimit")]
        public int EnableHighLimit
        {
            get { return _enableHighLimit; }
            set { OnPropertyChanged(ref _enableHighLimit, value, nameof(EnableHighLimit)); }
        }

        /// <summary>
        /// Low limit
        /// </summary>
        [DataItem("di_lowLimit")]
        public float LowLimit
        {
            // Must not exceed InputRangeLo. While HighLimit is visible, it must also sit below
            // HighLimit by the spacing picked from LowLimit's own size.
            get { return _lowLimit; }
            set { OnPropertyChanged(ref _lowLimit, value, nameof(LowLimit)); }
        }

        /// <summary>
        /// High limit
        /// </summary>
        [DataItem("di_highLimit")]
        public float HighLimit
        {
            // Must not fall below InputRangeHi. In Rpm mode its data item's Max follows the same
            // cap as InputRangeHi.
            get { return _highLimit; }
            set { OnPropertyChanged(ref _highLimit, value, nameof(HighLimit)); }
        }

        /// <summary>
        /// Sqrt low cut off
        /// </summary>
        [DataItem("di_sqrtLowCutOff")]
        public int SqrtLowCutOff
        {
            get { return _sqrtLowCutOff; }
            set { OnPropertyChanged(ref _sqrtLowCutOff, value, nameof(SqrtLowCutOff)); }
        }

        /// <summary>
        /// Sqrt pt lo 
        /// </summary>
        [DataItem("di_sqrtPtLo")]
        public float SqrtPtLo
        {
            get { return _sqrtPtLo; }
            set { OnPropertyChanged(ref _sqrtPtLo, value, nameof(SqrtPtLo)); }
        }

        /// <summary>
        /// Sqrt pt hi
        /// </summary>
        [DataItem("di_sqrtPtHi")]
        public float SqrtPtHi
        {
            get { return _sqrtPtHi; }
            set { OnPropertyChanged(ref _sqrtPtHi, value, nameof(SqrtPtHi)); }
        }

        /// <summary>
        /// Sqrt cut off pt
        /// </summary>
        [DataItem("di_sqrtCutOffPt")]
        public float SqrtCutOffPt
        {
            get { return _sqrtCutOffPt; }
            set { OnPropertyChanged(ref _sqrtCutOffPt, value, nameof(SqrtCutOffPt)); }
        }

        /// <summary>
        /// Pulse per revolution
        /// </summary>
        [DataItem("di_pulses_perRevolution")]
        public ushort PulsesPerRevolution
        {
            // A ushort, so zero is possible. The Rpm caps test for zero explicitly. In
            // setVisibilityStatusOfInputFilter a zero makes the float quotient positive infinity,
            // which keeps the filter item visible.
            get { return _pulsesPerRevolution; }
            set { OnPropertyChanged(ref _pulsesPerRevolution, value, nameof(PulsesPerRevolution)); }
        }

        #endregion InputConfiguration

        #region DisplayConfiguration

        /// <summary>
        /// Display unit
        /// </summary>
        [DataItem("di_display_unit")]
        public int DisplayUnit
        {
            get { return _displayUnit; }
            set { OnPropertyChanged(ref _displayUnit, value, nameof(DisplayUnit)); }
        }

        /// <summary>
        /// Display decimal point 
        /// </summary>
        [DataItem("di_decimal_point")]
        public int DecimalPoint
        {
            get { return _decimalPoint; }
            set { OnPropertyChanged(ref _decimalPoint, value, nameof(DecimalPoint)); }
        }

        /// <summary>
        /// Display lo 
        /// </summary>
        [DataItem("di_display_lo")]
        public float DisplayLo
        {
            get { return _displayLo; }
            set { OnPropertyChanged(ref _displayLo, value, nameof(DisplayLo)); }
        }

        /// <summary>
        /// Display hi
        /// </summary>
        [DataItem("di_display_high")]
        public float DisplayHi
        {
            get { return _displayHigh; }
            set { OnPropertyChanged(ref _displayHigh, value, nameof(DisplayHi)); }
        }

        /// <summary>
        /// Display response time 
        /// </summary>
        [DataItem("di_display_responseTime")]
        public ushort DisplayResponseTime
        {
            get { return _displayResponseTime; }
            set { OnPropertyChanged(ref _displayResponseTime, value, nameof(DisplayResponseTime)); }
        }

        #endregion DisplayConfiguration

        #region OutputConfiguration

        /// <summary>
        /// Output type
        /// </summary>
        [DataItem("di_outputType")]
        public int OutputType
        {
            get { return _outputType; }
            set { OnPropertyChanged(ref _outputType, value, nameof(OutputType)); }
        }

        /// <summary>
        /// Output voltage range
        /// </summary>
        [DataItem("di_outputVoltageRange")]
        public int OutputVoltageRange
        {
            get { return _outputVoltageRange; }
            set { OnPropertyChanged(ref _outputVoltageRange, value, nameof(OutputVoltageRange)); }
        }

        /// <summary>
        /// Output current range
        /// </summary>
        [DataItem("di_outputCurrentRange")]
        public int OutputCurrentRange
        {
            get { return _outputCurrentRange; }
            set { OnPropertyChanged(ref _outputCurrentRange, value, nameof(OutputCurrentRange)); }
        }

        /// <summary>
        /// Sensor error action
        /// </summary>
        [DataItem("di_sensorErrorAction")]
        public int SensorErrorAction
        {
            get { return _sensorErrorAction; }
            set { OnPropertyChanged(ref _sensorErrorAction, value, nameof(SensorErrorAction)); }
        }

        /// <summary>
        /// Analog output error (low)
        /// </summary>
        [DataItem("di_aoutErrLow")]
        public int LowLimitError
        {
            // Stored in _aoutErrLow and bound to di_aoutErrLow. It is separate from LowLimit and
            // takes no part in the limit checks.
            get { return _aoutErrLow; }
            set { OnPropertyChanged(ref _aoutErrLow, value, nameof(LowLimitError)); }
        }

        /// <summary>
        /// Analog output error (high)
        /// </summary>
        [DataItem("di_aoutErrHigh")]
        public int HighLimitError
        {
            // Stored in _aoutErrHigh and bound to di_aoutErrHigh. It is unrelated to HighLimit's
            // checks.
            get { return _aoutErrHigh; }
            set { OnPropertyChanged(ref _aoutErrHigh, value, nameof(HighLimitError)); }
        }

        /// <summary>
        /// Output response time 
        /// </summary>
        [DataItem("di_outResponseTime")]
        public float OutputResponseTime
        {
            get { return _outResponseTime; }
            set { OnPropertyChanged(ref _outResponseTime, value, nameof(OutputResponseTime)); }
        }

        /// <summary>
        /// Output power on delay
        /// </summary>
        [DataItem("di_outPowerOnDelay")]
        public float OutputPowerOnDelay
        {
            get { return _outPowerOnDelay; }
            set { OnPropertyChanged(ref _outPowerOnDelay, value, nameof(OutputPowerOnDelay)); }
        }

        #endregion OutputConfiguration

        #region DeviceOption

        /// <summary>
        /// Tag text
        /// </summary>
        [DataItem("di_tagText")]
        public string TagText
        {
            // Checked in CustomProcessing only for its length, against MaxAllowedCharactersForTag.
            get { return _tagText; }
            set { OnPropertyChanged(ref _tagText, value, nameof(TagText)); }
        }

        /// <summary>
        /// Contrast
        /// </summary>
        [DataItem("di_contrast")]
        public byte Contrast
        {
            get { return _contrast; }
            set { OnPropertyChanged(ref _contrast, value, nameof(Contrast)); }
        }

        /// <summary>
        /// Back light
        /// </summary>
        [DataItem("di_backlight")]
        public byte BackLight
        {
            get { return _backlight; }
            set { OnPropertyChanged(ref _backlight, value, nameof(BackLight)); }
        }

        /// <summary>
        /// Line function 
        /// </summary>
        [DataItem("di_lineFunction")]
        public int LineFunction
        {
            get { return _lineFunction; }
            set { OnPropertyChanged(ref _lineFunction, value, nameof(LineFunction)); }
        }

        /// <summary>
        /// Enable password
        /// </summary>
        [DataItem("di_enablePassword")]
        public int EnablePassword
        {
            get { return _enablePassword; }
            set { OnPropertyChanged(ref _enablePassword, value, nameof(EnablePassword)); }
        }

        /// <summary>
        /// Language
        /// </summary>
        [DataItem("di_language")]
        public int Language
        {
            get { return _language; }
            set { OnPropertyChanged(ref _language, value, nameof(Language)); }
        }

        #endregion DeviceOption

        #region AdjustmentMeasuredValue

        /// <summary>
        /// Real input value
        /// </summary>
        [DataItem("di_realInput")]
        public float RealInputValue
        {
            // Its data item's Min and Max follow InputRangeLo and InputRangeHi after a valid range
            // edit. The value itself is never clamped in this class.
            get { return _realInputValue; }
            set { OnPropertyChanged(ref _realInputValue, value, nameof(RealInputValue)); }
        }

        /// <summary>
        /// Input value
        /// </summary>
        [DataItem("di_inputValue")]
        public float InputValue
        {
            // Gets the same Min and Max updates as RealInputValue, set as text from the range
            // ends.
            get { return _inputValue; }
            set { OnPropertyChanged(ref _inputValue, value, nameof(InputValue)); }
        }

        /// <summary>
        /// Relative input value
        /// </summary>
        [DataItem("di_relativeInputValue")]
        public float RelativeInputValue
        {
            get { return _relativeInputValue; }
            set { OnPropertyChanged(ref _relativeInputValue, value, nameof(RelativeInputValue)); }
        }

        /// <summary>
        /// Analog output value
        /// </summary>
        [DataItem("di_analogOutputValue")]
        public float AnalogOutValue
        {
            get { return _analogOutputValue; }
            set { OnPropertyChanged(ref _analogOutputValue, value, nameof(AnalogOutValue)); }
        }

        /// <summary>
        /// Display value int
        /// </summary>
        [DataItem("di_displayValueInt")]
        public short DisplayValueInt
        {
            // A short, so it holds -32768 to 32767. Nothing in this class links it to
            // DisplayValue.
            get { return _displayValueInt; }
            set { OnPropertyChanged(ref _displayValueInt, value, nameof(DisplayValueInt)); }
        }

        /// <summary>
        /// Display value float
        /// </summary>
        [DataItem("di_displayValue")]
        public float DisplayValue
        {
            // Its data item's Min and Max are copied from DisplayLo and DisplayHi. The value
            // itself is not checked here.
            get { return _displayValue; }
            set { OnPropertyChanged(ref _displayValue, value, nameof(DisplayValue)); }
        }

        #endregion AdjustmentMeasuredValue

        #region Diagnostics

        #region MeasurementDiagnostics

        /// <summary>
        /// Measurement status
        /// </summary>
        [DataItem("di_diagnosis_measurementStatus")]
        public ushort MeasurementStatus
        {
            // Raw 16-bit status word. Each change is split in CustomProcessing into the fourteen
            // flag properties that follow. Bits 12 and 13 are not read.
            get { return _measurementStatus; }
            set { OnPropertyChanged(ref _measurementStatus, value, nameof(MeasurementStatus)); }
        }

        /// <summary>
        /// System error status
        /// </summary>
        [DataItem("di_diagnosis_systemErrorStatus")]
        public ushort SystemErrorStatus
        {
            // Raw 16-bit error word. CustomProcessing splits bits 0 to 9 into the ten flags of the
            // SystemErrorDiagnostics region, and bits 10 to 15 are not read.
            get { return _systemErrorStatus; }
            set { OnPropertyChanged(ref _systemErrorStatus, value, nameof(SystemErrorStatus)); }
        }

        /// <summary>
        /// Process input limit low error
        /// </summary>
        [DataItem("di_diagstatus_processInputLimitErrorLo")]
        public bool ProcessInputLimitErrorLo
        {
            // Bit 0 of MeasurementStatus.
            get { return _processInputLimitErrorLo; }
            set { OnPropertyChanged(ref _processInputLimitErrorLo, value, nameof(ProcessInputLimitErrorLo)); }
        }

        /// <summary>
        /// Process input limit high error
        /// </summary>
        [DataItem("di_diagstatus_processInputLimitErrorHi")]
        public bool ProcessInputLimitErrorHi
        {
            // Bit 1 of MeasurementStatus.
            get { return _processInputLimitErrorHi; }
            set { OnPropertyChanged(ref _processInputLimitErrorHi, value, nameof(ProcessInputLimitErrorHi)); }
        }

        /// <summary>
        /// Process output underrange
        /// </summary>
        [DataItem("di_diagstatus_processOutputUnderrange")]
        public bool ProcessOutputUnderrange
        {
            // Bit 2 of MeasurementStatus.
            get { return _processOutputUnderrange; }
            set { OnPropertyChanged(ref _processOutputUnderrange, value, nameof(ProcessOutputUnderrange)); }
        }

        /// <summary>
        /// Process output overrange
        /// </summary>
        [DataItem("di_diagstatus_processOutputOverrange")]
        public bool ProcessOutputOverrange
        {
            // Bit 3 of MeasurementStatus.
            get { return _processOutputOverrange; }
            set { OnPropertyChanged(ref _processOutputOverrange, value, nameof(ProcessOutputOverrange)); }
        }

        /// <summary>
        /// Process prog mode
        /// </summary>
        [DataItem("di_diagstatus_processProgMode")]
        public bool ProcessProgMode
        {
            // Bit 4 of MeasurementStatus.
            get { return _processProgMode; }
            set { OnPropertyChanged(ref _processProgMode, value, nameof(ProcessProgMode)); }
        }

        /// <summary>
        /// Process config locked
        /// </summary>
        [DataItem("di_diagstatus_processConfigLocked")]
        public bool ProcessConfigLocked
        {
            // Bit 5 of MeasurementStatus.
            get { return _processConfigLocked; }
            set { OnPropertyChanged(ref _processConfigLocked, value, nameof(ProcessConfigLocked)); }
        }

        /// <summary>
        /// Digital input state
        /// </summary>
        [DataItem("di_diagstatus_digitalInputState")]
        public bool DigitalInputState
        {
            // Bit 6 of MeasurementStatus.
            get { return _digitalInputState; }
            set { OnPropertyChanged(ref _digitalInputState, value, nameof(DigitalInputState)); }
        }

        /// <summary>
        /// Input under range
        /// </summary>
        [DataItem("di_diagstatus_inputUnderRange")]
        public bool InputUnderrange
        {
            // Bit 7 of MeasurementStatus.
            get { return _inputUnderRange; }
            set { OnPropertyChanged(ref _inputUnderRange, value, nameof(InputUnderrange)); }
        }

        /// <summary>
        /// Input over range
        /// </summary>
        [DataItem("di_diagstatus_inputOverRange")]
        public bool InputOverrange
        {
            // Bit 8 of MeasurementStatus.
            get { return _inputOverRange; }
            set { OnPropertyChanged(ref _inputOverRange, value, nameof(InputOverrange)); }
        }

        /// <summary>
        /// Input sensor error broken
        /// </summary>
        [DataItem("di_diagstatus_inputSensorErrorBroken")]
        public bool InputSensorErrorBroken
        {
            // Bit 9 of MeasurementStatus. Its backing field is inputSensorErrorBroken, without the
            // underscore the other fields carry.
            get { return inputSensorErrorBroken; }
            set { OnPropertyChanged(ref inputSensorErrorBroken, value, nameof(InputSensorErrorBroken)); }
        }

        /// <summary>
        /// Input sensor error short
        /// </summary>
        [DataItem("di_diagstatus_inputSensorErrorShort")]
        public bool InputSensorErrorShort
        {
            // Bit 10 of MeasurementStatus.
            get { return _inputSensorErrorShort; }
            set { OnPropertyChanged(ref _inputSensorErrorShort, value, nameof(InputSensorErrorShort)); }
        }

        /// <summary>
        /// Input sensor error supply
        /// </summary>
        [DataItem("di_diagstatus_inputSensorSupplyOverload")]
        public bool InputSensorSupplyOverload
        {
            // Bit 11 of MeasurementStatus.
            get { return _inputSensorSupplyOverload; }
            set { OnPropertyChanged(ref _inputSensorSupplyOverload, value, nameof(InputSensorSupplyOverload)); }
        }

        /// <summary>
        /// Display under range
        /// </summary>
        [DataItem("di_diagstatus_displayUnderrange")]
        public bool DisplayUnderrange
        {
            // Bit 14 of MeasurementStatus.
            get { return _displayUnderrange; }
            set { OnPropertyChanged(ref _displayUnderrange, value, nameof(DisplayUnderrange)); }
        }

        /// <summary>
        /// Display over range
        /// </summary>
        [DataItem("di_diagstatus_displayOverrange")]
        public bool DisplayOverrange
        {
            // Bit 15 of MeasurementStatus.
            get { return _displayOverrange; }
            set { OnPropertyChanged(ref _displayOverrange, value, nameof(DisplayOverrange)); }
        }

        #endregion MeasurementDiagnostics

        #region SystemErrorDiagnostics

        /// <summary>
        /// Input error
        /// </summary>
        [DataItem("di_diagstatus_inputError")]
        public bool InputError
        {
            // Bit 0 of SystemErrorStatus.
            get { return _inputError; }
            set { OnPropertyChanged(ref _inputError, value, nameof(InputError)); }
        }

        /// <summary>
        /// Ram error
        /// </summary>
        [DataItem("di_diagstatus_ramError")]
        public bool RamError
        {
            // Bit 1 of SystemErrorStatus.
            get { return _ramError; }
            set { OnPropertyChanged(ref _ramError, value, nameof(RamError)); }
        }

        /// <summary>
        /// Config error
        /// </summary>
        [DataItem("di_diagstatus_configError")]
        public bool ConfigError
        {
            // Bit 2 of SystemErrorStatus.
            get { return _configError; }
            set { OnPropertyChanged(ref _configError, value, nameof(ConfigError)); }
        }

        /// <summary>
        /// Internal flash error
        /// </summary>
        [DataItem("di_diagstatus_internalFlashError")]
        public bool InternalFlashError
        {
            // Bit 3 of SystemErrorStatus.
            get { return _internalFlashError; }
            set { OnPropertyChanged(ref _internalFlashError, value, nameof(InternalFlashError)); }
        }

        /// <summary>
        /// External flash error
        /// </summary>
        [DataItem("di_diagstatus_externalFlashError")]
        public bool ExternalFlashError
        {
            // Bit 4 of SystemErrorStatus.
            get { return _externalFlashError; }
            set { OnPropertyChanged(ref _externalFlashError, value, nameof(ExternalFlashError)); }
        }

        /// <summary>
        /// Output error
        /// </summary>
        [DataItem("di_diagstatus_outputError")]
        public bool OutputError
        {
            // Bit 5 of SystemErrorStatus.
            get { return _outputError; }
            set { OnPropertyChanged(ref _outputError, value, nameof(OutputError)); }
        }

        /// <summary>
        /// Supply error 
        /// </summary>
        [DataItem("di_diagstatus_supplyError")]
        public bool SupplyError
        {
            // Bit 6 of SystemErrorStatus.
            get { return _supplyError; }
            set { OnPropertyChanged(ref _supplyError, value, nameof(SupplyError)); }
        }

        /// <summary>
        /// Input com error
        /// </summary>
        [DataItem("di_diagstatus_inputcomError")]
        public bool InputComError
        {
            // Bit 7 of SystemErrorStatus.
            get { return _inputcomError; }
            set { OnPropertyChanged(ref _inputcomError, value, nameof(InputComError)); }
        }

        /// <summary>
        /// Eeprom error
        /// </summary>
        [DataItem("di_diagstatus_eepromError")]
        public bool EepromError
        {
            // Bit 8 of SystemErrorStatus.
            get { return _eepromError; }
            set { OnPropertyChanged(ref _eepromError, value, nameof(EepromError)); }
        }

        /// <summary>
        /// Config warning
        /// </summary>
        [DataItem("di_diagstatus_configWarning")]
        public bool ConfigWarning
        {
            // Bit 9 of SystemErrorStatus.
            get { return _configWarning; }
            set { OnPropertyChanged(ref _configWarning, value, nameof(ConfigWarning)); }
        }

        #endregion SystemErrorDiagnostics

        #endregion Diagnostics

        #region TopologyAddress

        /// <summary>
        /// Calibration low limit
        /// </summary>
        [DataItem("di_calibRangeMin")]
        public float CalibRangeMin
        {
            // No case in CustomProcessing handles the calibration values. They are stored and
            // passed on without any cross-check between minimum and maximum.
            get { return _calibRangeMin; }
            set { OnPropertyChanged(ref _calibRangeMin, value, nameof(CalibRangeMin)); }
        }

        /// <summary>
        /// Calibration high limit
        /// </summary>
        [DataItem("di_calibRangeMax")]
        public float CalibRangeMax
        {
            get { return _calibRangeMax; }
            set { OnPropertyChanged(ref _calibRangeMax, value, nameof(CalibRangeMax)); }
        }

        /// <summary>
        /// Input low
        /// </summary>
        [DataItem("di_calibPointMin")]
        public float CalibPointMin
        {
            get { return _calibPointMin; }
            set { OnPropertyChanged(ref _calibPointMin, value, nameof(CalibPointMin)); }
        }

        /// <summary>
        ///Input high
        /// </summary>
        [DataItem("di_calibPointMax")]
        public float CalibPointMax
        {
            get { return _calibPointMax; }
            set { OnPropertyChanged(ref _calibPointMax, value, nameof(CalibPointMax)); }
        }

        /// <summary>
        /// Use calibration
        /// </summary>
        [DataItem("di_useCalib")]
        public int UseCalib
        {
            get { return _useCalib; }
            set { OnPropertyChanged(ref _useCalib, value, nameof(UseCalib)); }
        }

        #endregion TopologyAddress

        #region Simulation

        /// <summary>
        /// Simulation configuration
        /// </summary>
        [DataItem("di_simulation_simConfiguration")]
        public int SimulationConfiguration
        {
            // None of the simulation properties are handled in CustomProcessing. They only store
            // and notify.
            get { return _simulationConfiguration; }
            set { OnPropertyChanged(ref _simulationConfiguration, value, nameof(SimulationConfiguration)); }
        }

        /// <summary>
        /// Simulation input value
        /// </summary>
        [DataItem("di_simulation_inputValue")]
        public float SimulationInputValue
        {
            get { return _simulationInputValue; }
            set { OnPropertyChanged(ref _simulationInputValue, value, nameof(SimulationInputValue)); }
        }

        /// <summary>
        /// Simulation analog output value
        /// </summary>
        [DataItem("di_simulation_analogOutputValue")]
        public float SimulationAnalogOutputValue
        {
            get { return _simulationAnalogOutputValue; }
            set { OnPropertyChanged(ref _simulationAnalogOutputValue, value, nameof(SimulationAnalogOutputValue)); }
        }

        /// <summary>
        /// Simulation time out
        /// </summary>
        [DataItem("di_simulation_timeOut")]
        public float SimulationTimeOut
        {
            get { return _simulationTimeOut; }
            set { OnPropertyChanged(ref _simulationTimeOut, value, nameof(SimulationTimeOut)); }
        }


        #endregion Simulation

        #endregion Common
        #endregion Properties
        #region Internal    
        #region Privat Methods

        /// <summary>
        /// Gets formatted values for the given frequency input values
        ///  </summary> 
        ///  <param name="inputValue">The float value to be formatted.</param>
        ///  <param name="formattedinputValue">out formatted float input value</param>
        ///  <param name="displayFormat">out formatted display string format</param>
        ///  <param name="hysteresis">out float value for hysteresis</param>
        private void getFormattedValuesForFrequencyInput(float inputValue, out float formattedinputValue, out string displayFormat, out float hysteresis)
        {
            // Defaults that apply to any value below 10, including zero, negative numbers and NaN,
            // because every comparison below is false for NaN. A value of 7.5 therefore gets a
            // spacing of 0.001.
            hysteresis = 0.001f;
            // N3 is the format on every path. Neither helper changes it later.
            displayFormat = "N3";

            // The spacing grows tenfold per decade: from 10 it is 0.01, from 100 it is 0.1, from
            // 1000 it is 1, and from 10000 upward it stays at 10. For example, 250 lies in [100,
            // 1000) and gets 0.1, and 20000 gets 10.
            if (inputValue >= 10)
            {
                if (inputValue < 100)
                {
                    hysteresis = 0.01f;
                }
                else if (inputValue < 1000)
                {
                    hysteresis = 0.1f;

                }
                else if (inputValue < 10000)
                {
                    hysteresis = 1.0f;

                }
                else
                {
                    hysteresis = 10f;
                }
            }
            // The value is returned unchanged, so callers that write it back store the number they
            // already had.
            formattedinputValue = inputValue;
        }

        /// <summary>
        /// Gets formatted values for the given time input format values
        ///  </summary> 
        ///  <param name="inputValue">The float value to be formatted.</param>
        ///  <param name="formattedinputValue">out formatted float input value</param>
        ///  <param name="displayFormat">out formatted display string format</param>
        ///  <param name="hysteresis">out float value for hysteresis</param>
        private void getFormattedValuesForTimeInput(float inputValue, out float formattedinputValue, out string displayFormat, out float hysteresis)
        {
            // Same defaults as the frequency helper: 0.001 and N3 for anything below 10, and for
            // NaN.
            hysteresis = 0.001f;
            displayFormat = "N3";

            // Follows the frequency steps up to 10000. It then keeps 10 up to just below
            // RpmInputRangeHiMax (100000), uses 100 below 1000000 and 1000 above that. For
            // example, 250000 gets 100 and 2000000 gets 1000.
            if (inputValue >= 10)
            {
                if (inputValue < 100)
                {
                    hysteresis = 0.01f;
                }
                else if (inputValue < 1000)
                {
                    hysteresis = 0.1f;

                }
                else if (inputValue < 10000)
                {
                    hysteresis = 1.0f;

                }
                else if (inputValue < RpmInputRangeHiMax)
                {
                    hysteresis = 10f;
                }
                else if (inputValue < 1000000)
                {
                    hysteresis = 100f;
                }
                else
                {
                    hysteresis = 1000;
                }
            }
            // Returned unchanged, as in the frequency helper.
            formattedinputValue = inputValue;
        }

        /// <summary>
        /// Set EnableInputFilter visibility. 
        /// </summary>
        private void setVisibilityStatusOfInputFilter()
        {
            // Stop value of 75, kept for any unit that matches none of the three branches below.
            float filterStopFrequency = 75f;

            if (InputUnit == (int)CoreEnumeration.InputUnit.Rpm)
            {
                // Converts the 75 limit to revolutions per minute: 75 times 60 gives 4500, which
                // is divided by the pulses per revolution. With 60 pulses the stop is 75 rpm, and
                // with 1 pulse it is 4500 rpm. The division is done in float, so a count of zero
                // yields positive infinity instead of an exception.
                filterStopFrequency = 75f * 60 / PulsesPerRevolution;
            }
            else if (InputUnit == (int)CoreEnumeration.InputUnit.Hz)
            {
                // Hz uses the 75 limit directly.
                filterStopFrequency = 75f;
            }
            else if (InputUnit == (int)CoreEnumeration.InputUnit.Sec)
            {
                // For periods the stop is the reciprocal of 75, about 0.0133, the period that
                // matches 75 per second.
                filterStopFrequency = 1 / 75f;
            }

            // For Hz and Rpm the filter item is shown only when the whole range stays at or below
            // the stop value, so only InputRangeHi is tested. With Hz, an InputRangeHi of 75 shows
            // the item and 75.5 hides it.
            if (InputUnit == (int)CoreEnumeration.InputUnit.Rpm || InputUnit == (int)CoreEnumeration.InputUnit.Hz)
            {
                if (InputRangeHi <= filterStopFrequency)
                    CoreDataProperties[nameof(EnableInputFilter)].DataItem.Visible = true;
                else
                    CoreDataProperties[nameof(EnableInputFilter)].DataItem.Visible = false;
            }
            else
            {
                // Seconds, and any unit outside the three branches, test the low end instead,
                // because a longer period means a lower frequency. With Sec, an InputRangeLo of
                // 0.02 shows the item and 0.01 hides it. An unknown unit keeps the stop at 75, so
                // it shows the item only above 75.
                if (InputRangeLo > filterStopFrequency)
                    CoreDataProperties[nameof(EnableInputFilter)].DataItem.Visible = true;
                else
                    CoreDataProperties[nameof(EnableInputFilter)].DataItem.Visible = false;
            }
        }

        #endregion Privat Methods
        #endregion Internal

        #region Custom Processing

        /// <summary>
        /// Processes the custom validation.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected override void CustomProcessing(string propertyName)
        {
            // The switch has no default, so a property name not listed here changes nothing. Each
            // case reads current property values and writes error texts, display formats, bounds
            // or other properties.
            switch (propertyName)
            {
                #region Common 
                // Length check for the tag text, using MaxAllowedCharactersForTag.
                case nameof(TagText):
                    {
                        // The error is set when the tag is too long and cleared otherwise, so
                        // shortening the tag removes the message.
                        if (TagText.Length > MaxAllowedCharactersForTag)
                            CoreDataProperties[nameof(TagText)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.StringLengthExceededError, MaxAllowedCharactersForTag);
                        else
                            CoreDataProperties[nameof(TagText)].Error = string.Empty;
                    }
                    break;

                #region FreqInputOption

                // Pair check run when TriggerCurrHi changes. If TriggerCurrLo failed its own
                // validation, the pair check is skipped and both error texts are left as they
                // were.
                case nameof(TriggerCurrHi):
                    {
                        if (CoreDataProperties[nameof(TriggerCurrLo)].InternalValidationFailed)
                        {
                            break;
                        }

                        // Both floats are converted to decimal before subtracting. The
                        // float-to-decimal conversion keeps at most seven significant digits, so
                        // 4.3f and 4.1f become 4.3 and 4.1. Their difference is then exactly 0.2,
                        // and 0.2 - 0.2 is not below zero, so a gap of exactly 0.2 is accepted.
                        decimal difference = (decimal)TriggerCurrHi - (decimal)TriggerCurrLo;
                        // The order is checked first. When Hi is below Lo, only Hi's error is
                        // written, and Lo's error keeps whatever it held.
                        if (TriggerCurrHi < TriggerCurrLo)
                        {
                            CoreDataProperties[nameof(TriggerCurrHi)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.UpperLimitMustBeGreaterError,
                                CoreDataProperties[nameof(Act20mFreqAoData.TriggerCurrHi)].DataItem.Label,
                                 CoreDataProperties[nameof(Act20mFreqAoData.TriggerCurrLo)].DataItem.Label);
                        }
                        else if (difference - 0.2m < 0)
                        {
                            // Gap too small, for example Lo 4.0 and Hi 4.1, where 0.1 - 0.2 < 0.
                            // The partner's message is cleared and the edited side gets the
                            // minimum-difference text, built from 0.2 plus the item's unit and
                            // both labels.
                            CoreDataProperties[nameof(Act20mFreqAoData.TriggerCurrLo)].Error = string.Empty;
                            CoreDataProperties[nameof(Act20mFreqAoData.TriggerCurrHi)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.LimitsMinDifferenceError,
                                TriggerCurrentHysteresis + CoreDataProperties[nameof(TriggerCurrHi)].DataItem.Unit, CoreDataProperties[nameof(Act20mFreqAoData.TriggerCurrHi)].DataItem.Label,
                                 CoreDataProperties[nameof(Act20mFreqAoData.TriggerCurrLo)].DataItem.Label);
                        }
                        else
                        {
                            // Order and gap are both fine, so the messages on both sides are
                            // cleared together.
                            CoreDataProperties[nameof(TriggerCurrHi)].Error = string.Empty;
                            CoreDataProperties[nameof(TriggerCurrLo)].Error = string.Empty;
                        }
                    }
                    break;
                // Mirror of the TriggerCurrHi case, with the error placed on the low side. It is
                // skipped when TriggerCurrHi failed its own validation.
                case nameof(TriggerCurrLo):
                    {
                        if (CoreDataProperties[nameof(TriggerCurrHi)].InternalValidationFailed)
                        {
                            break;
                        }

                        decimal difference = (decimal)TriggerCurrHi - (decimal)TriggerCurrLo;
                        // Equal values pass this test and fall through to the gap check. There the
                        // difference of zero fails against 0.2.
                        if (TriggerCurrHi < TriggerCurrLo)
                        {
                            CoreDataProperties[nameof(TriggerCurrLo)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.LowerLimitMustBeLesserError,
                                CoreDataProperties[nameof(Act20mFreqAoData.TriggerCurrLo)].DataItem.Label,
                                CoreDataProperties[nameof(Act20mFreqAoData.TriggerCurrHi)].DataItem.Label);
                        }
                        else if (difference - 0.2m < 0)
                        {
                            // Example: Hi 4.0 and Lo raised to 3.9 give 0.1. TriggerCurrHi's
                            // message is cleared and TriggerCurrLo carries the gap error.
                            CoreDataProperties[nameof(Act20mFreqAoData.TriggerCurrHi)].Error = string.Empty;
                            CoreDataProperties[nameof(Act20mFreqAoData.TriggerCurrLo)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.LimitsMinDifferenceError,
                                TriggerCurrentHysteresis + CoreDataProperties[nameof(TriggerCurrLo)].DataItem.Unit, CoreDataProperties[nameof(Act20mFreqAoData.TriggerCurrHi)].DataItem.Label,
                                 CoreDataProperties[nameof(Act20mFreqAoData.TriggerCurrLo)].DataItem.Label);
                        }
                        else
                        {
                            CoreDataProperties[nameof(TriggerCurrHi)].Error = string.Empty;
                            CoreDataProperties[nameof(TriggerCurrLo)].Error = string.Empty;
                        }
                    }
                    break;
                // Pair check for TriggerVoltHi, built like the current pair but with a minimum gap
                // of 0.05.
                case nameof(TriggerVoltHi):
                    {
                        if (CoreDataProperties[nameof(TriggerVoltLo)].InternalValidationFailed)
                        {
                            break;
                        }

                        // Example: Hi 1.00 and Lo 0.96 give 0.04 in decimal. Since 0.04 - 0.05 <
                        // 0, Hi gets the gap error. With Lo 0.95, the difference is exactly 0.05
                        // and passes.
                        decimal difference = (decimal)TriggerVoltHi - (decimal)TriggerVoltLo;
                        if (TriggerVoltHi < TriggerVoltLo)
                        {
                            CoreDataProperties[nameof(TriggerVoltHi)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.UpperLimitMustBeGreaterError,
                                CoreDataProperties[nameof(Act20mFreqAoData.TriggerVoltHi)].DataItem.Label,
                                 CoreDataProperties[nameof(Act20mFreqAoData.TriggerVoltLo)].DataItem.Label);
                        }
                        else if (difference - 0.05m < 0)
                        {
                            CoreDataProperties[nameof(Act20mFreqAoData.TriggerVoltLo)].Error = string.Empty;
                            CoreDataProperties[nameof(Act20mFreqAoData.TriggerVoltHi)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.LimitsMinDifferenceError,
                                TriggerVoltageHysteresis + CoreDataProperties[nameof(TriggerVoltHi)].DataItem.Unit, CoreDataProperties[nameof(Act20mFreqAoData.TriggerVoltHi)].DataItem.Label,
                                 CoreDataProperties[nameof(Act20mFreqAoData.TriggerVoltLo)].DataItem.Label);
                        }
                        else
                        {
                            CoreDataProperties[nameof(TriggerVoltHi)].Error = string.Empty;
                            CoreDataProperties[nameof(TriggerVoltLo)].Error = string.Empty;
                        }
                    }
                    break;
                // Mirror of TriggerVoltHi, with the error on the low side. It is skipped when
                // TriggerVoltHi failed its own validation.
                case nameof(TriggerVoltLo):
                    {
                        if (CoreDataProperties[nameof(TriggerVoltHi)].InternalValidationFailed)
                        {
                            break;
                        }

                        decimal difference = (decimal)TriggerVoltHi - (decimal)TriggerVoltLo;
                        if (TriggerVoltHi < TriggerVoltLo)
                        {
                            CoreDataProperties[nameof(TriggerVoltLo)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.LowerLimitMustBeLesserError,
                                CoreDataProperties[nameof(Act20mFreqAoData.TriggerVoltLo)].DataItem.Label,
                                 CoreDataProperties[nameof(Act20mFreqAoData.TriggerVoltHi)].DataItem.Label);
                        }
                        else if (difference - 0.05m < 0)
                        {
                            CoreDataProperties[nameof(Act20mFreqAoData.TriggerVoltHi)].Error = string.Empty;
                            CoreDataProperties[nameof(Act20mFreqAoData.TriggerVoltLo)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.LimitsMinDifferenceError,
                                TriggerVoltageHysteresis + CoreDataProperties[nameof(TriggerVoltLo)].DataItem.Unit, CoreDataProperties[nameof(Act20mFreqAoData.TriggerVoltHi)].DataItem.Label,
                                 CoreDataProperties[nameof(Act20mFreqAoData.TriggerVoltLo)].DataItem.Label);
                        }
                        else
                        {
                            CoreDataProperties[nameof(TriggerVoltHi)].Error = string.Empty;
                            CoreDataProperties[nameof(TriggerVoltLo)].Error = string.Empty;
                        }
                    }
                    break;

                #endregion FreqInputOption

                #region InputConfiguration

                // Range low end. It is reformatted first, then checked against InputRangeHi, and
                // on success it spreads its value to dependent items.
                case nameof(Act20mFreqAoData.InputRangeLo): 
                    {
                        // These start values stay in force when InputUnit is none of Hz, Rpm or
                        // Sec. Then 0 is what gets written back below and the spacing is zero, so
                        // in effect only the order check remains.
                        float frequency = 0;
                        string displayFormat = "N3";
                        float hysteresis = 0;

                        // Hz and Rpm share the frequency steps, which top out at 10. Sec uses the
                        // time steps, which reach 1000.
                        if (InputUnit == (int)CoreEnumeration.InputUnit.Hz || InputUnit == (int)CoreEnumeration.InputUnit.Rpm)
                        {
                            getFormattedValuesForFrequencyInput(InputRangeLo, out frequency, out displayFormat, out hysteresis);
                        }
                        else if (InputUnit == (int)CoreEnumeration.InputUnit.Sec)
                        {
                            getFormattedValuesForTimeInput(InputRangeLo, out frequency, out displayFormat, out hysteresis);
                        }

                        // Writes back the value returned by the helper. For the three known units
                        // this equals the value already held.
                        InputRangeLo = frequency;
                        // The display format comes from the helper and is N3 in every branch.
                        CoreDataProperties[nameof(InputRangeLo)].DataItem.DisplayFormat = displayFormat;

                        // When InputRangeHi failed its own validation, no cross-check is done and
                        // no error text is changed.
                        if (CoreDataProperties[nameof(InputRangeHi)].InternalValidationFailed)
                        {
                            break;
                        }

                        // The spacing comes from the size of the side being edited. With Hz, Lo
                        // 9.995 and Hi 10: editing Lo picks 0.001, and the gap of 0.005 passes.
                        // Editing Hi picks 0.01 from the value 10, and the same gap fails. The
                        // outcome can therefore depend on which end was changed last.
                        decimal difference = (decimal)InputRangeHi - (decimal)InputRangeLo;
                        // Low end above high end: only InputRangeLo's error is written.
                        if (InputRangeHi < InputRangeLo)
                        {
                            CoreDataProperties[nameof(InputRangeLo)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.LowerLimitMustBeLesserError,
                                CoreDataProperties[nameof(InputRangeLo)].DataItem.Label,
                                 CoreDataProperties[nameof(InputRangeHi)].DataItem.Label);
                        }
                        else if (difference - (decimal)hysteresis < 0)
                        {
                            // Gap smaller than the spacing: the error moves to InputRangeLo. The
                            // message shows the spacing via ToString plus the unit, formatted in
                            // the current culture.
                            CoreDataProperties[nameof(InputRangeHi)].Error = string.Empty;
                            CoreDataProperties[nameof(InputRangeLo)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.LimitsMinDifferenceError,
                                hysteresis.ToString() + CoreDataProperties[nameof(InputRangeLo)].DataItem.Unit, CoreDataProperties[nameof(InputRangeHi)].DataItem.Label,
                                 CoreDataProperties[nameof(InputRangeLo)].DataItem.Label);
                        }
                        else
                        {
                            // Both ends pass, so both errors are cleared before the dependent
                            // items are updated.
                            CoreDataProperties[nameof(InputRangeHi)].Error = string.Empty;
                            CoreDataProperties[nameof(InputRangeLo)].Error = string.Empty;

                            // Min is stored as text from float.ToString, so its decimal separator
                            // follows the current culture.
                            CoreDataProperties[nameof(InputValue)].DataItem.Min = InputRangeLo.ToString();
                            CoreDataProperties[nameof(RealInputValue)].DataItem.Min = InputRangeLo.ToString();
                            // LowLimit is re-checked here because it must not exceed the new
                            // InputRangeLo.
                            CoreDataProperties[nameof(LowLimit)].RefreshValue();
                            // Runs only on this valid branch. After an invalid range edit, the
                            // Visible flag and the Min bounds keep their previous state.
                            setVisibilityStatusOfInputFilter();
                        }
                    }
                    break;
                // Range high end, the mirror of the InputRangeLo case. Here the helper runs on
                // InputRangeHi's own value.
                case nameof(Act20mFreqAoData.InputRangeHi):
                    {
                        float frequency = 0;
                        string displayFormat = "N3";
                        float hysteresis = 0;

                        // Same unit selection as the low end. An unknown unit leaves 0 to be
                        // written back and a spacing of zero.
                        if (InputUnit == (int)CoreEnumeration.InputUnit.Hz || InputUnit == (int)CoreEnumeration.InputUnit.Rpm)
                        {
                            getFormattedValuesForFrequencyInput(InputRangeHi, out frequency, out displayFormat, out hysteresis);
                        }
                        else if (InputUnit == (int)CoreEnumeration.InputUnit.Sec)
                        {
                            getFormattedValuesForTimeInput(InputRangeHi, out frequency, out displayFormat, out hysteresis);
                        }

                        // Writes back the helper result, which equals the current value for Hz,
                        // Rpm and Sec.
                        InputRangeHi = frequency;
                        CoreDataProperties[nameof(InputRangeHi)].DataItem.DisplayFormat = displayFormat;

                        // Skips the cross-check and leaves all error texts alone while
                        // InputRangeLo is invalid.
                        if (CoreDataProperties[nameof(InputRangeLo)].InternalValidationFailed)
                        {
                            break;
                        }

                        // Example with Hz: Lo 99.95 and Hi 100. The spacing taken from 100 is 0.1,
                        // and the gap of 0.05 is below it, so InputRangeHi receives the gap error.
                        decimal difference = (decimal)InputRangeHi - (decimal)InputRangeLo;
                        if (InputRangeHi < InputRangeLo)
                        {
                            // High end below low end: only InputRangeHi's error is written.
                            CoreDataProperties[nameof(InputRangeHi)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.UpperLimitMustBeGreaterError,
                                CoreDataProperties[nameof(InputRangeHi)].DataItem.Label,
                                 CoreDataProperties[nameof(InputRangeLo)].DataItem.Label);
                        }
                        else if (difference - (decimal)hysteresis < 0)
                        {
                            // The gap error goes on InputRangeHi, and InputRangeLo's message is
                            // cleared.
                            CoreDataProperties[nameof(InputRangeLo)].Error = string.Empty;
                            CoreDataProperties[nameof(InputRangeHi)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.LimitsMinDifferenceError,
                                hysteresis.ToString() + CoreDataProperties[nameof(InputRangeHi)].DataItem.Unit, CoreDataProperties[nameof(InputRangeHi)].DataItem.Label,
                                 CoreDataProperties[nameof(InputRangeLo)].DataItem.Label);
                        }
                        else
                        {
                            // Both ends pass, so both errors are cleared.
                            CoreDataProperties[nameof(InputRangeHi)].Error = string.Empty;
                            CoreDataProperties[nameof(InputRangeLo)].Error = string.Empty;

                            // Max is stored as culture-formatted text from float.ToString.
                            CoreDataProperties[nameof(InputValue)].DataItem.Max = InputRangeHi.ToString();
                            CoreDataProperties[nameof(RealInputValue)].DataItem.Max = InputRangeHi.ToString();
                            // HighLimit is checked again because it must not drop below
                            // InputRangeHi. Only the high end of the range affects filter
                            // visibility for Hz and Rpm; the low end matters for seconds and is
                            // handled in the InputRangeLo case.
                            CoreDataProperties[nameof(HighLimit)].RefreshValue();
                            setVisibilityStatusOfInputFilter();
                        }
                    }
                    break;
                // InputUnit and PulsesPerRevolution share this body, since both feed the filter
                // stop value and the Rpm caps.
                case nameof(InputUnit):
                case nameof(PulsesPerRevolution): 
                    
                    // Runs before any new maxima are applied, so it sees InputRangeLo and
                    // InputRangeHi as they are before the refreshes below.
                    setVisibilityStatusOfInputFilter();
                    // Only Rpm changes the maxima. For Hz and Sec, the Max values set earlier on
                    // these items stay as they are.
                    if (InputUnit == (int)CoreEnumeration.InputUnit.Rpm)
                    {
                        // The cap is whichever is lower: the fixed RPM ceiling or 6000000 divided
                        // by pulses per revolution. For example, with 120 pulses per revolution
                        // the quotient is 50000, which is below 100000, so the maximum becomes
                        // 50000. Integer division is used here because PulsesPerRevolution is a
                        // ushort. If PulsesPerRevolution is zero, the fixed ceiling is used.
                        CoreDataProperties[nameof(InputRangeHi)].DataItem.Max = Math.Min(RpmInputRangeHiMax, PulsesPerRevolution == 0 ? RpmInputRangeHiMax : 6000000 / PulsesPerRevolution).ToString();
                        // Called after the new Max is assigned, so the refresh runs with the new
                        // limit already in place.
                        CoreDataProperties[nameof(InputRangeHi)].RefreshValue();
                        // The low end uses the 99990 cap with the same quotient. With 120 pulses
                        // both caps become 50000. With 1 pulse the low cap is 99990 while the high
                        // cap is 100000.
                        CoreDataProperties[nameof(InputRangeLo)].DataItem.Max = Math.Min(RpmInputRangeLoMax, PulsesPerRevolution == 0 ? RpmInputRangeLoMax : 6000000 / PulsesPerRevolution).ToString();
                        // Refreshed after its Max, like InputRangeHi.
                        CoreDataProperties[nameof(InputRangeLo)].RefreshValue();
                        // HighLimit gets the same cap as InputRangeHi, so it can still reach or
                        // pass InputRangeHi up to that bound.
                        CoreDataProperties[nameof(HighLimit)].DataItem.Max = Math.Min(RpmInputRangeHiMax, PulsesPerRevolution == 0 ? RpmInputRangeHiMax : 6000000 / PulsesPerRevolution).ToString();
                        // Refreshed last, after both range ends have their new maxima.
                        CoreDataProperties[nameof(HighLimit)].RefreshValue();
                    }
                    break;

                #endregion InputConfiguration

                #region InputVisualisation 
                // Low alarm limit. It is formatted first, then checked against InputRangeLo, then
                // against HighLimit.
                case nameof(LowLimit): 
                    {

                        // Same start values as the range cases. For an unknown unit, 0 is written
                        // back and the spacing is zero.
                        float formattedLowLimit = 0;
                        string displayFormat = "N3";
                        float hysteresis = 0;

                        // The spacing comes from LowLimit's own size. For example, 5 gives 0.001
                        // and 50 gives 0.01.
                        if (InputUnit == (int)CoreEnumeration.InputUnit.Hz || InputUnit == (int)CoreEnumeration.InputUnit.Rpm)
                        {
                            getFormattedValuesForFrequencyInput(LowLimit, out formattedLowLimit, out displayFormat, out hysteresis);
                        }
                        else if (InputUnit == (int)CoreEnumeration.InputUnit.Sec)
                        {
                            getFormattedValuesForTimeInput(LowLimit, out formattedLowLimit, out displayFormat, out hysteresis);
                        }

                        // Writes back the unchanged helper result for the three known units.
                        LowLimit = formattedLowLimit;
                        // The display format is N3 on every branch.
                        CoreDataProperties[nameof(LowLimit)].DataItem.DisplayFormat = displayFormat;

                        // LowLimit may equal InputRangeLo but not exceed it. With Hz and
                        // InputRangeLo 10, a LowLimit of 12 gets the MoreThanMaxValueError naming
                        // 10 and the unit. HighLimit's error is not touched on this path.
                        if (LowLimit > InputRangeLo)
                        {
                            CoreDataProperties[nameof(LowLimit)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.MoreThanMaxValueError, InputRangeLo, CoreDataProperties[nameof(LowLimit)].DataItem.Unit);
                        }
                        else if (CoreDataProperties[nameof(HighLimit)].DataItem.Visible && !CoreDataProperties[nameof(HighLimit)].InternalValidationFailed)
                        {
                            // The pair check runs only while HighLimit is visible and passed its
                            // own validation. Otherwise this branch changes no error text.
                            decimal difference = (decimal)HighLimit - (decimal)LowLimit;
                            // LowLimit above HighLimit: only LowLimit's error is set.
                            if (HighLimit < LowLimit)
                            {
                                CoreDataProperties[nameof(LowLimit)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.LowerLimitMustBeLesserError,
                                    CoreDataProperties[nameof(LowLimit)].DataItem.Label,
                                     CoreDataProperties[nameof(HighLimit)].DataItem.Label);
                            }
                            else if (difference - (decimal)hysteresis < 0)
                            {
                                // Example: LowLimit 5 and HighLimit 5.0005 give a gap of 0.0005,
                                // below the 0.001 picked from 5. LowLimit gets the gap error and
                                // HighLimit's message is cleared.
                                CoreDataProperties[nameof(HighLimit)].Error = string.Empty;
                                CoreDataProperties[nameof(LowLimit)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.LimitsMinDifferenceError,
                                    hysteresis.ToString() + CoreDataProperties[nameof(LowLimit)].DataItem.Unit, CoreDataProperties[nameof(HighLimit)].DataItem.Label,
                                     CoreDataProperties[nameof(LowLimit)].DataItem.Label);
                            }
                            else
                            {
                                // Both limits pass, so both messages are cleared.
                                CoreDataProperties[nameof(HighLimit)].Error = string.Empty;
                                CoreDataProperties[nameof(LowLimit)].Error = string.Empty;
                            }
                        }
                       
                    }
                    break;

                // High alarm limit. It is formatted first, then checked against InputRangeHi, then
                // against LowLimit.
                case nameof(Act20mFreqAoData.HighLimit):
                    {
                        float formattedHighLimit = 0;
                        string displayFormat = "N3";
                        float hysteresis = 0;

                        // The spacing comes from HighLimit's own size. For example, 1000 gives 1
                        // and 999 gives 0.1.
                        if (InputUnit == (int)CoreEnumeration.InputUnit.Hz || InputUnit == (int)CoreEnumeration.InputUnit.Rpm)
                        {
                            getFormattedValuesForFrequencyInput(HighLimit, out formattedHighLimit, out displayFormat, out hysteresis);
                        }
                        else if (InputUnit == (int)CoreEnumeration.InputUnit.Sec)
                        {
                            getFormattedValuesForTimeInput(HighLimit, out formattedHighLimit, out displayFormat, out hysteresis);
                        }
                        // Writes back the unchanged helper result for the known units. An unknown
                        // unit writes 0.
                        HighLimit = formattedHighLimit;
                        CoreDataProperties[nameof(HighLimit)].DataItem.DisplayFormat = displayFormat;

                        // HighLimit may equal InputRangeHi but not fall below it. With
                        // InputRangeHi 1000, a HighLimit of 990 gets the LessThanMinValueError
                        // naming 1000 and the unit.
                        if (HighLimit < InputRangeHi)
                        {
                            CoreDataProperties[nameof(HighLimit)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.LessThanMinValueError, InputRangeHi, CoreDataProperties[nameof(HighLimit)].DataItem.Unit);
                        }
                        else if (CoreDataProperties[nameof(LowLimit)].DataItem.Visible && !CoreDataProperties[nameof(LowLimit)].InternalValidationFailed)
                        {
                            // Runs only while LowLimit is visible and valid. Example: HighLimit
                            // 1000 and LowLimit 999.5 give a gap of 0.5, below the spacing of 1
                            // taken from 1000, so HighLimit gets the gap error.
                            decimal difference = (decimal)HighLimit - (decimal)LowLimit;
                            if (HighLimit < LowLimit)
                            {
                                // HighLimit below LowLimit: only HighLimit's error is set.
                                CoreDataProperties[nameof(HighLimit)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.UpperLimitMustBeGreaterError,
                                    CoreDataProperties[nameof(HighLimit)].DataItem.Label,
                                     CoreDataProperties[nameof(LowLimit)].DataItem.Label);
                            }
                            else if (difference - (decimal)hysteresis < 0)
                            {
                                // The gap error goes on HighLimit, and LowLimit's message is
                                // cleared.
                                CoreDataProperties[nameof(LowLimit)].Error = string.Empty;
                                CoreDataProperties[nameof(HighLimit)].Error = string.Format(Telsarel.Core.DataAccess.Properties.Resources.LimitsMinDifferenceError,
                                    hysteresis.ToString() + CoreDataProperties[nameof(HighLimit)].DataItem.Unit, CoreDataProperties[nameof(HighLimit)].DataItem.Label,
                                     CoreDataProperties[nameof(LowLimit)].DataItem.Label);
                            }
                            else
                            {
                                // Both limits pass, so both messages are cleared.
                                CoreDataProperties[nameof(HighLimit)].Error = string.Empty;
                                CoreDataProperties[nameof(LowLimit)].Error = string.Empty;
                            }
                        }

                    }
                    break;
                #endregion InputVisualisation

                #region DisplayConfiguration (variable deps)

                case nameof(DisplayLo):
                    // Copies DisplayLo as culture-formatted text into DisplayValue's Min. No check
                    // that DisplayLo stays below DisplayHi is made in this class.
                    CoreDataProperties[nameof(DisplayValue)].DataItem.Min = DisplayLo.ToString();
                    break;
                case nameof(DisplayHi):
                    // Copies DisplayHi into DisplayValue's Max, in the same way as DisplayLo.
                    CoreDataProperties[nameof(DisplayValue)].DataItem.Max = DisplayHi.ToString();
                    break;
                #endregion DisplayConfiguration

                #region Diagnostics
                // Splits the measurement word into flag properties. Each mapped flag is
                // overwritten on every change, including setting it back to false.
                case nameof(Act20mFreqAoData.MeasurementStatus):
                    {
                        // BitConverter.GetBytes returns the two bytes in the machine's byte order,
                        // and BitArray numbers bits from the lowest bit of the first byte. On a
                        // little-endian machine, bits[n] is therefore bit n of the value. Example:
                        // 0x0101 sets ProcessInputLimitErrorLo and InputOverrange, and all other
                        // flags become false.
                        BitArray bits = new BitArray(BitConverter.GetBytes(MeasurementStatus));
                        ProcessInputLimitErrorLo = bits[0];
                        ProcessInputLimitErrorHi = bits[1];
                        ProcessOutputUnderrange = bits[2];
                        ProcessOutputOverrange = bits[3];
                        ProcessProgMode = bits[4];
                        ProcessConfigLocked = bits[5];
                        DigitalInputState = bits[6];
                        InputUnderrange = bits[7];
                        InputOverrange = bits[8];
                        InputSensorErrorBroken = bits[9];
                        InputSensorErrorShort = bits[10];
                        InputSensorSupplyOverload = bits[11];
                        // Bits 12 and 13 are skipped, so setting them changes no flag.
                        DisplayUnderrange = bits[14];
                        DisplayOverrange = bits[15];
                        // The break sits inside the braces, which C# allows because the block is
                        // the case's statement list.
                        break;
                    }
                // Splits the system error word the same way, using the same byte and bit order as
                // the measurement word.
                case nameof(Act20mFreqAoData.SystemErrorStatus):
                    {
                        // Example: 0x0204 sets bits 2 and 9, which makes ConfigError and
                        // ConfigWarning true and the other eight flags false.
                        BitArray bits = new BitArray(BitConverter.GetBytes(SystemErrorStatus));
                        InputError = bits[0];
                        RamError = bits[1];
                        ConfigError = bits[2];
                        InternalFlashError = bits[3];
                        ExternalFlashError = bits[4];
                        OutputError = bits[5];
                        SupplyError = bits[6];
                        InputComError = bits[7];
                        EepromError = bits[8];
                        // Bit 9 is the last one read. Bits 10 to 15 do not affect any flag.
                        ConfigWarning = bits[9];
                        break;
                    }
                #endregion Diagnostics

                #endregion Common
            }
        }
        #endregion Custom Processing
    }
}
