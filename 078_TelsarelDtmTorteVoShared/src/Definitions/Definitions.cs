using System;
using System.Collections.Generic;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.TorteVo.Shared.Resources;

namespace Telsarel.Dtm.TorteVo.Shared.Definitions
{
    /// <summary>
    /// Definitions for the client
    /// </summary>
    public class Definitions
    {
        /// <summary>
        /// Sensor type mappings between device and Dtm
        /// </summary>
        public static readonly Dictionary<int, SensorTypeMapping> SensorTypeMappings = CreateSensorTypeMappings();

        /// <summary> Calibration data reference points </summary>
        public static readonly IDictionary<string, uint> CalDataReferencePoints = CreateCalDataReferencePoints();

        /// <summary>
        /// Sign mask for negative value of Auto cal data
        /// </summary>
        public const uint NegativeValuemask = 0x10000000;

        /// <summary>
        /// Maximum ADC count
        /// </summary>
        public const uint MaxADValue = 524286;

        #region Constants
        /// <summary>
        ///  DPA specific function commands, 0x46
        /// </summary>
        public const byte TorteVoSpecificFunctionsFunCode = 70;

        /// <summary>
        /// Order number for Alternatve current supply (99 994 459) - Screw type
        /// </summary>
        /// <remarks>
        /// 1238910000
        /// </remarks>
        public const string OrderNumberAcScrew = "1238910000";

        /// <summary>
        ///  Order number for Alternatve current supply (99 994 459) - Push-in type
        /// </summary>
        /// <remarks>
        /// 2495690000
        /// </remarks>
        public const string OrderNumberAcPushIn = "2495690000";

        /// <summary>
        /// Order number for Direct current supply(99 991 145) - Screw type
        /// </summary>
        public const string OrderNumberDcScrew = "7940045760";

        /// <summary>
        ///  Order number for Direct current supply(99 991 145) - Push-in type
        /// </summary>
        public const string OrderNumberDcPushIn = "2456840000";

        #endregion

        #region Nested Declarations

        /// <summary> DPA specific function types </summary>
        public enum TorteVoSpecificSubFunctions
        {
            /// <summary> DPA To get bus status</summary>
            GetSPIBusStatus = 16,

            /// <summary> DPA To Force Alarm</summary>
            ForceAlaram = 17,

            /// <summary> DPA To set trip point</summary>
            SetTripPoints = 18,

            /// <summary> DPA To start calibration</summary>
            Calibrate = 19
        }

        /// <summary> Simulation device states </summary>
        public enum SimulationStates
        {
            /// <summary> Stop simulation</summary>
            STOP,

            /// <summary> Start simulation</summary>
            START
        }

        /// <summary> Alarm states </summary>
        public enum AlarmStates
        {
            /// <summary> Alarm off</summary>
            OFF,

            /// <summary> Alarm on</summary>
            ON
        }

        /// <summary> Enum of simulation specific alarm </summary>
        public enum TorteVoAlarmSimulation
        {
            /// <summary> Force Alarm 1 ON for 10 seconds </summary>
            ForceAlarm1OnFor10Seconds = 0x09,

            /// <summary> Force Alarm 2 ON for 10 seconds </summary>
            ForceAlarm2OnFor10Seconds = 0x90,

            /// <summary> Force Alarm 1 OFF for 10 seconds </summary>
            ForceAlarm1OffFor10Seconds = 0x0A,

            /// <summary> Force Alarm 2 OFF for 10 seconds </summary>
            ForceAlarm2OffFor10Seconds = 0xA0,

            /// <summary> Force Alarm 1 ON </summary>
            ForceAlarm1On = 0x0D,

            /// <summary> Force Alarm 2 ON </summary>
            ForceAlarm2On = 0xD0,

            /// <summary> Force Alarm 1 OFF </summary>
            ForceAlarm1Off = 0x0E,

            /// <summary> Force Alarm 2 OFF </summary>
            ForceAlarm2Off = 0xE0,

            /// <summary> Force Alarm 1 to return to normal operation. </summary>
            ForceAlarm1NormalOperation = 0x08,

            /// <summary> Force Alarm 2 to return to normal operation. </summary>
            ForceAlarm2NormalOperation = 0x80
        }

        /// <summary> Enum of calibration ranges </summary>
        public enum TorteVoCalibration
        {
            /// <summary> Calibrate 300V. </summary>
            Calibrate300V = 0xA0,

            /// <summary> Calibrate 150mV. </summary>
            Calibrate150mV = 0x80,

            /// <summary> Calibrate 600mV. </summary>
            Calibrate600mV = 0x40,

            /// <summary> Calibrate 30V. </summary>
            Calibrate30V = 0x20,

            /// <summary> Calibrate 750R. </summary>
            Calibrate750R = 0x10,

            /// <summary> Calibrate 1K5R. </summary>
            Calibrate1K5R = 0x08,

            /// <summary> Calibrate 12KR. </summary>
            Calibrate12KR = 0x04,

            /// <summary> Calibrate 30mA. </summary>
            Calibrate30mA = 0x02,

            /// <summary> Calibrate 5A. </summary>
            Calibrate5A = 0x01
        }

        /// <summary> Enum for alarm status </summary>
        public enum AlarmStatusValues
        {
            /// <summary> Alarm status burnout </summary>
            Burnout,

            /// <summary> Alarm status trip high </summary>
            TrippedHigh,

            /// <summary> Alarm status trip low</summary>
            TrippedLow,

            /// <summary> Alarm status within deadband</summary>
            WithinDB,

            /// <summary> Alarm status trip</summary>
            Tripped
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The private constructor keeps callers from creating instances, so the class is used only
        /// through its static members. The static dictionaries are built once, when the type is
        /// first touched. If either initializer throws, for example because of a duplicate key,
        /// every later use of the type fails with a TypeInitializationException.
        /// </summary>
        private Definitions()
        {
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets device type.
        /// </summary>
        /// <value>
        /// The type of the device.
        /// </value>
        public string DeviceType
        {
            get;
            private set;
        }
        #endregion


        #region Public methods

        /// <summary>
        /// Converts the boolean value to custom text
        /// </summary>
        /// <remarks> For the parameters like ThreeWireSensing and Inhibit the Off or On is displayed</remarks>
        /// <remarks> For other parameters, Yes or No is displayed</remarks>
        /// <param name="parameterId">the parameter identifier</param>
        /// <param name="value">the boolean value to be converted</param>
        /// <returns>Converted Yes/No/On/Off text</returns>
        public static string ConvertBoolToCustomText(string parameterId, bool value)
        {
            // Parameter identifiers are compared with ordinary string equality, so case and
            // spelling must match the constants exactly. A null or unknown identifier is not
            // rejected; it falls through to the Yes/No branch.
            if (parameterId == ParameterIds.ThreeWireSensing || parameterId == ParameterIds.Inhibit)
            {
                if (value)
                {
                    // Only ThreeWireSensing and Inhibit are shown as On/Off. Every other boolean
                    // parameter gets Yes/No text.
                    return UserInterfaceLabels.OnLabel;
                }

                return UserInterfaceLabels.OffLabel;
            }
            else
            {
                // Parameters that are not switch-like settings get the Yes/No pair. This is also
                // the result for a null or unrecognised identifier.
                if (value)
                    return UserInterfaceLabels.ScreenText_YesLabel;

                return UserInterfaceLabels.ScreenText_NoLabel;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the sensor type mappings.
        /// </summary>
        private static Dictionary<int, SensorTypeMapping> CreateSensorTypeMappings()
        {
            // The keys are device sensor-type codes. They are not contiguous: there are gaps
            // between 9 and 17, 19 and 32, 33 and 48, 49 and 64, 68 and 81, and 85 and 96, so a
            // code in a gap has no entry. Adding a key that already exists makes the collection
            // initializer throw while the type initializes. Each entry holds the calibration
            // parameter it relies on, the display unit, the low and high range ends, a step value,
            // a span, a format string and a decimal count. The format string and the decimal count
            // are kept in step, for example "F3" with 3. For most entries the span is the high end
            // minus the low end. For example, type 0 has 1372 - (-270) = 1642, type 49 has 25 -
            // (-25) = 50 mA, and type 81 has 12 - 0 = 12 kOhm. Several sensor types share one
            // calibration parameter, so recalibrating CalData150mV affects types 0 to 9 and 19
            // together, and CalData750Ohm affects 64, 67, 68 and 85.
            return new Dictionary<int, SensorTypeMapping>
            {
                #region Temperature RTD/TC
                // 0 (-270°C ... +1372°C)
                { 0, new SensorTypeMapping(ParameterIds.CalData150mV,
                Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, -270f, 1372F, 1f, 1642f, "F1", 1) },

                // 1 (-210°C ... +1200°C)
                { 1, new SensorTypeMapping(ParameterIds.CalData150mV,
                Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, -210F, 1200F, 1F, 1410F, "F1", 1) },

                // 2 (-270°C ... +400°C)
                { 2, new SensorTypeMapping(ParameterIds.CalData150mV,
                Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, -270F, 400F, 1F, 670F, "F1", 1) },

                // 3 (-270°C ... +1000°C)
                { 3, new SensorTypeMapping(ParameterIds.CalData150mV,
                Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, -270F, 1000F, 1F, 1270F, "F1", 1) },

                // 4 (-270°C ... +1300°C)
                { 4, new SensorTypeMapping(ParameterIds.CalData150mV,
                Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, -270F, 1300F, 1F, 1570F, "F1", 1) },

                // 5 (-50°C ... +1768°C)
                { 5, new SensorTypeMapping(ParameterIds.CalData150mV,
                Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, -50F, 1768F, 1F, 1818f, "F1", 1) },

                // 6 (-50°C ... +1768°C)
                { 6, new SensorTypeMapping(ParameterIds.CalData150mV,
                Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, -50F, 1768F, 1F, 1818f, "F1", 1) },

                // 7 (+100°C ... +1820°C)
                { 7, new SensorTypeMapping(ParameterIds.CalData150mV,
                Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, 100F, 1820F, 1f, 1820F, "F1", 1) },

                // 8 (+100°C ... +900°C)
                { 8, new SensorTypeMapping(ParameterIds.CalData150mV,
                Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, 100F, 900F, 1f, 1100F, "F1", 1) },

                // 9 (-200°C ... +600°C)
                { 9, new SensorTypeMapping(ParameterIds.CalData150mV,
                Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, -200f, 600f, 1f, 800f, "F1", 1) },
                #endregion

                #region Millivoltage and Voltage
                // 17 Millivoltage linear range -600mV to 600mV
                { 17,
                    new SensorTypeMapping(ParameterIds.CalData600mV, Telsarel.Dtm.Common.Resources.Units.MilliVolt, -600f, 600F, 0.1f, 1200f, "F2", 2) },

                // 19 Millivoltage linear range -150mV to 150mV
                { 19,
                    new SensorTypeMapping(ParameterIds.CalData150mV, Telsarel.Dtm.Common.Resources.Units.MilliVolt, -150f, 150F, 0.01f, 300f, "F3", 3) },

                // 32 Voltage linear range -300V to 300V
                { 32,
                    new SensorTypeMapping(ParameterIds.CalData300V, Telsarel.Dtm.Common.Resources.Units.Volt, -300F, 300F, 0.1f, 600f, "F2", 2) },

                // 33 Voltage Linear range -30V to 30V
                { 33,
                    new SensorTypeMapping(ParameterIds.CalData30V, Telsarel.Dtm.Common.Resources.Units.Volt, -30F, 30F, 0.01f, 60f, "F3", 3) },
                #endregion

                #region Current
                // 48 Current -5A to +5A linear range
                { 48,
                    new SensorTypeMapping(ParameterIds.CalData5A, Telsarel.Dtm.Common.Resources.Units.Ampere, -5F, 5F, 0.001f, 10f, "F3", 3) },

                // 49 Current -25mA to +25mA linear range
                { 49,
                    new SensorTypeMapping(ParameterIds.CalData25mA, Telsarel.Dtm.Common.Resources.Units.MilliAmpere, -25F, 25F, 0.002f, 50f, "F3", 3) },
                #endregion

                #region  Resistance Thermometer
                // 64 range -200°C to 850°C
                { 64,
                    new SensorTypeMapping(ParameterIds.CalData750Ohm, Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, -200F, 850F, 1f, 1050f, "F1", 1)  },

                // 65 range -200°C to 850°C
                { 65,
                    new SensorTypeMapping(ParameterIds.CalData1k5Ohm, Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, -200F, 850F, 1f, 1050f, "F1", 1) },

                // 66 range -200°C to 850°C
                { 66,
                    new SensorTypeMapping(ParameterIds.CalData12kOhm, Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, -200F, 850F, 1f, 1050f, "F1", 1) },

                // 67 (-80°C...+320°C)
                { 67,
                    new SensorTypeMapping(ParameterIds.CalData750Ohm, Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, -80F, 320F, 1f, 400f, "F1", 1) },

                // 68 (-100°C...+260°C)
                { 68,
                    new SensorTypeMapping(ParameterIds.CalData750Ohm, Telsarel.Dtm.Common.Resources.Units.DegreeCelsius, -100F, 260F, 1f, 360f, "F1", 1) },

                // 81 Ohm linear range 0kOhm to 12kOhm
                { 81,
                    new SensorTypeMapping(ParameterIds.CalData12kOhm, Telsarel.Dtm.Common.Resources.Units.KiloOhm, 0f, 12f, 0.001f, 12f, "F3", 3) },

                // 84 Ohm linear range 0Ohm to 1500Ohm
                { 84,
                    new SensorTypeMapping(ParameterIds.CalData1k5Ohm, Telsarel.Dtm.Common.Resources.Units.Ohm, 0f, 1500.0f, 0.1f, 1500f, "F1", 1) },

                // 85 Ohm linear range 0Ohm to 750Ohm
                { 85,
                    new SensorTypeMapping(ParameterIds.CalData750Ohm, Telsarel.Dtm.Common.Resources.Units.Ohm, 0f, 750.0f, 0.1f, 750f, "F1", 1) },
                #endregion

                #region Potentiometer
                // 96 Potentiometer - 0 to 100%
                { 96,
                    new SensorTypeMapping(ParameterIds.MaxPotValue, Telsarel.Dtm.Common.Resources.Units.Percentage, 0F, 100F, 0.1f, 100f, "F1", 1) },
                #endregion

            };
        }

        /// <summary>
        /// Creates the calibration data reference points.
        /// </summary>
        private static Dictionary<string, uint> CreateCalDataReferencePoints()
        {
            // Keys are the CalData parameter identifiers, one per calibration range, and each maps
            // to a single reference value for that range. Every calibration parameter named in the
            // sensor-type mappings has an entry here, except MaxPotValue, which is used by the
            // potentiometer type 96. A lookup for that identifier therefore finds nothing. A
            // repeated identifier would make the initializer throw while the type initializes.
            return new Dictionary<string, uint>
            {
                { ParameterIds.CalData300V,     100 },
                { ParameterIds.CalData5A,       3 },
                { ParameterIds.CalData25mA,     20 },
                { ParameterIds.CalData12kOhm,   10 },
                { ParameterIds.CalData1k5Ohm,   1500 },
                { ParameterIds.CalData750Ohm,   750 },
                { ParameterIds.CalData30V,      10 },
                { ParameterIds.CalData600mV,    600 },
                { ParameterIds.CalData150mV,    150 }
            };
        }
        #endregion
    }

}
