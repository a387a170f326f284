/*
 * Holds shared definitions: output and alarm-delay limits, protocol function and sub-function
 * codes, calibration and simulation codes, and a table of value ranges keyed by sensor type
 * number. The table and the scalingFactor field are public static and mutable, so every caller
 * shares one copy. UpdateSensorTypeMapping rewrites the temperature entries of the table in place
 * between Celsius and Fahrenheit. UpdateScalingFactorForSensorType overwrites scalingFactor for
 * the sensor type passed to it. The table is built in Celsius when the class is initialized, so
 * code that reads it depends on the unit chosen by the last conversion call.
 */
using System.Collections.Generic;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Windows;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions
{
    public class Definitions
    {

        #region Constants

        public const string UserDefinedTCTempArray = "UserDefinedTCTempArray";
        public const string UserDefinedTCVoltArray1to50 = "UserDefinedTCVoltArray1to50";
        public const string UserDefinedTCVoltArray51to100 = "UserDefinedTCVoltArray51to100";
        public const string UserDefinedTransferFunctionInputArray = "UserDefinedTransferFunctionInputArray";
        public const string UserDefinedTransferFunctionOutputArray = "UserDefinedTransferFunctionOutputArray";
        /// <summary>
        /// Sub-function codes for this function code are listed in
        /// Act20pPriveLorSpecificSubFunctions.
        /// </summary>
        public const byte Act20pPriveLorSpecificFunctionsFunCode = 70;
        public const float OutputLowMinimum = 3.5F;
        /// <summary>
        /// OutputLowMaximum is also used as a value: CreateSensorTypeMappings passes it as an
        /// argument for sensor types 64, 65, 66 and 68, so changing this limit changes those table
        /// entries too.
        /// </summary>
        public const float OutputLowMaximum = 20;
        public const float OutputHighMinimum = 4;
        public const float OutputHighMaximum = 23;
        /// <summary>
        /// OuptutMinSpan is also passed into the table entries for sensor types 48 and 81, so a
        /// change here reaches them as well.
        /// </summary>
        public const float OuptutMinSpan = 0.001f;
        public const byte OutputResolution = 3;
        public const byte AlarmDelayMinimum = 0;
        public const byte AlarmDelayMaximum = 99;
        public const double ExtensionWidthFactor = 0.19;
        public const string Delimiter = ";";
        /// <summary>
        /// This is shared state, not a constant. It starts at 1000 and
        /// UpdateScalingFactorForSensorType overwrites it, so every reader sees the factor for the
        /// last sensor type passed there.
        /// </summary>
        public static int scalingFactor = 1000;
        public const string OrderNumberScrew = "1453210000";
        public const string OrderNumberPushIn = "2456850000";

        /// <summary>
        /// Built once by the static field initializer. Entries are assigned in place through the
        /// indexer in UpdateSensorTypeMapping, which only compiles for a reference type, so anyone
        /// holding an entry sees later unit conversions.
        /// </summary>
        public static Dictionary<int, SensorTypeMapping> SensorTypeMappings = CreateSensorTypeMappings();

        #endregion

        #region Conversion Functions

        /// <summary>
        /// Convert the input value from Celsius to Farenheit
        /// </summary>
        /// <param name="c">Temperature in Celsius</param>
        /// <returns>Temperature in Fahrenheit</returns>
        public static float ConvertCelsiusToFahrenheit(float c)
        {
            // Computed in double and then rounded to one decimal with Math.Round's default to-even
            // midpoint rule. For example, 1372 °C gives 2469.6 + 32 = 2501.6 °F, and -270 °C gives
            // -454 °F.
            double tempInF = 1.8 * c + 32d;
            return (float)System.Math.Round(tempInF, 1);
        }

        /// <summary>
        /// Convert the input value from Fahrenheit to Celsius
        /// </summary>
        /// <param name="f">Temperature in Fahrenheit</param>
        /// <returns>Temperature in Celsius</returns>
        public static float ConvertFahrenheitToCelsius(float f)
        {
            // 5d / 9d is evaluated in double, so the ratio is not truncated to 0 the way integer 5
            // / 9 would be, while f - 32f is done in float before widening. For example, 2501.6 °F
            // gives 5/9 × 2469.6 = 1372.0 °C.
            double tempInC = 5d / 9d * (f - 32f);
            return (float)System.Math.Round(tempInC, 1);
        }

        /// <summary>
        /// Scales a difference without the 32 offset and rounds to one decimal, so a hysteresis of
        /// 1 °C becomes 1.8 °F.
        /// </summary>
        private static float ConvertCelsiusDifferenceToFahrenheit(float c)
        {
            return (float)System.Math.Round(1.8 * c, 1);
        }

        /// <summary>
        /// This is the inverse of the Celsius difference conversion, and it rounds to one decimal,
        /// so 10 °F gives 5.555… and is stored as 5.6 °C.
        /// </summary>
        private static float ConvertFahrenheitDifferenceToCelsius(float f)
        {
            return (float)System.Math.Round(f / 1.8, 1);
        }

        /// <summary>
        /// Function to change the CJCUnit in Dictionary Sensor Type mapping such that it matches it corresponding cjc values in Celsius or Fahrenheit
        /// </summary>
        /// <param name="cjcTemperatureUnit"></param>
        public static void UpdateSensorTypeMapping(TemperatureUnits cjcTemperatureUnit)
        {

            // Entry 0's unit acts as the marker for the whole set. Each branch converts only when
            // entry 0 is still in the other unit, so calling again with the current unit does
            // nothing and values are never converted twice. Only keys 0 to 9 and 64 to 68 are
            // touched, and the voltage, current, resistance and percentage entries keep their
            // units.
            switch (cjcTemperatureUnit)
            {
                case TemperatureUnits.Celsius:
                    // Convert in deg Celsius:
                    if (SensorTypeMappings[0].Unit == Units.DegreeFarenheit)
                    {
                        // Convert sensor types with deg Celsius:
                        for (int i = 0; i < 10; i++)
                        {
                            // MinSpan and the hysteresis limits are temperature differences, so
                            // only the factor of 1.8 is applied to them.
                            // For example, a span of 80 °C becomes 144 °F, and 144 °F converts
                            // back to 80 °C.
                            SensorTypeMappings[i].MinValue = ConvertFahrenheitToCelsius(SensorTypeMappings[i].MinValue);
                            SensorTypeMappings[i].MaxValue = ConvertFahrenheitToCelsius(SensorTypeMappings[i].MaxValue);
                            SensorTypeMappings[i].MinSpan = ConvertFahrenheitDifferenceToCelsius(SensorTypeMappings[i].MinSpan);
                            SensorTypeMappings[i].HysteresisMinValue = ConvertFahrenheitDifferenceToCelsius(SensorTypeMappings[i].HysteresisMinValue);
                            SensorTypeMappings[i].HysteresisMaxValue = ConvertFahrenheitDifferenceToCelsius(SensorTypeMappings[i].HysteresisMaxValue);
                            SensorTypeMappings[i].Unit = Units.DegreeCelsius;
                        }
                        // Convert sensor types with deg Celsius or deg Fahrenheit:
                        for (int i = 64; i < 69; i++)
                        {
                            // Keys 64 to 68 are the entries the table comments name as PT, JPT and
                            // Ni sensors. They are converted exactly like keys 0 to 9.
                            SensorTypeMappings[i].MinValue = ConvertFahrenheitToCelsius(SensorTypeMappings[i].MinValue);
                            SensorTypeMappings[i].MaxValue = ConvertFahrenheitToCelsius(SensorTypeMappings[i].MaxValue);
                            SensorTypeMappings[i].MinSpan = ConvertFahrenheitDifferenceToCelsius(SensorTypeMappings[i].MinSpan);
                            SensorTypeMappings[i].HysteresisMinValue = ConvertFahrenheitDifferenceToCelsius(SensorTypeMappings[i].HysteresisMinValue);
                            SensorTypeMappings[i].HysteresisMaxValue = ConvertFahrenheitDifferenceToCelsius(SensorTypeMappings[i].HysteresisMaxValue);
                            SensorTypeMappings[i].Unit = Units.DegreeCelsius;
                        }
                    }
                    break;
                // Every TemperatureUnits value other than Celsius lands here and selects
                // Fahrenheit.
                default:
                    // Convert in deg Fahrenheit:
                    if (SensorTypeMappings[0].Unit == Units.DegreeCelsius)
                    {
                        // Convert sensor types with deg Celsius:
                        for (int i = 0; i < 10; i++)
                        {
                            // As a round trip for key 0, MinValue -270 °C becomes -454 °F here,
                            // and the Celsius branch turns -454 °F back into 5/9 × -486 = -270 °C.
                            SensorTypeMappings[i].MinValue = ConvertCelsiusToFahrenheit(SensorTypeMappings[i].MinValue);
                            SensorTypeMappings[i].MaxValue = ConvertCelsiusToFahrenheit(SensorTypeMappings[i].MaxValue);
                            SensorTypeMappings[i].MinSpan = ConvertCelsiusDifferenceToFahrenheit(SensorTypeMappings[i].MinSpan);
                            SensorTypeMappings[i].HysteresisMinValue = ConvertCelsiusDifferenceToFahrenheit(SensorTypeMappings[i].HysteresisMinValue);
                            SensorTypeMappings[i].HysteresisMaxValue = ConvertCelsiusDifferenceToFahrenheit(SensorTypeMappings[i].HysteresisMaxValue);
                            SensorTypeMappings[i].Unit = Units.DegreeFarenheit;

                        }
                        // Convert sensor types with deg Celsius or deg Fahrenheit:
                        for (int i = 64; i < 69; i++)
                        {
                            SensorTypeMappings[i].MinValue = ConvertCelsiusToFahrenheit(SensorTypeMappings[i].MinValue);
                            SensorTypeMappings[i].MaxValue = ConvertCelsiusToFahrenheit(SensorTypeMappings[i].MaxValue);
                            SensorTypeMappings[i].MinSpan = ConvertCelsiusDifferenceToFahrenheit(SensorTypeMappings[i].MinSpan);
                            SensorTypeMappings[i].HysteresisMinValue = ConvertCelsiusDifferenceToFahrenheit(SensorTypeMappings[i].HysteresisMinValue);
                            SensorTypeMappings[i].HysteresisMaxValue = ConvertCelsiusDifferenceToFahrenheit(SensorTypeMappings[i].HysteresisMaxValue);
                            SensorTypeMappings[i].Unit = Units.DegreeFarenheit;
                        }
                    }
                    break;
            }

        }



        /// <summary>
        /// Function to change the value of the scaling factor based on the sensor type
        /// </summary>
        /// <param name="sensorType"></param>
        public static void UpdateScalingFactorForSensorType(int sensorType)
        {
            // Only three sensor types change the factor: 0x30, 0x51 and 0x74, which are keys 48
            // (Ampere), 81 (KiloOhm) and 116 (MilliVoltAc) in SensorTypeMappings. Every other
            // value, including types absent from the table, resets the factor to 1000, so each
            // call overwrites the previous one.
            switch (sensorType)
            {

                // Current:
                case 0x30:
                    // 48
                    scalingFactor = 10000;
                    break;

                // Resistance 0 to 12 kOhm:
                case 0x51:
                    // 81
                    scalingFactor = 1000000;
                    break;


                // 1 V AC:
                case 0x74:
                    // 116
                    scalingFactor = 10;
                    break;


                default:
                    scalingFactor = 1000;
                    break;
            }

        }
        #endregion Conversion Functions

        #region Sensor Type Mappings

        /// <summary>
        /// List of sensor type mappings.
        /// </summary>
        /// <remarks>
        /// The list is always containing the sensor types with temperature units as Celsius by default. Use <see cref="UpdateSensorTypeMapping"/> to switch the unit to Fahrenheit.
        /// </remarks>
        /// <returns></returns>
        static Dictionary<int, SensorTypeMapping> CreateSensorTypeMappings()
        {
            // The collection initializer calls Add for each pair, so a repeated key would throw
            // during static initialization and surface as a TypeInitializationException. All keys
            // here are distinct, and listing order does not matter: 112 follows 116.
            // UpdateSensorTypeMapping relies on this Celsius starting state because it decides
            // what to do from entry 0's unit.
            return new Dictionary<int, SensorTypeMapping>()
            {
                { 0, new SensorTypeMapping(Units.DegreeCelsius, -270F, 1372F, 80F,  1f, 1642F, "F1", 1) },
				{ 1, new SensorTypeMapping(Units.DegreeCelsius, -210F, 1200F, 80F,  1f, 1410F, "F1", 1) },
                { 2, new SensorTypeMapping(Units.DegreeCelsius, -270F, 400F,  80F,  1f, 670F,  "F1", 1) },
                { 3, new SensorTypeMapping(Units.DegreeCelsius, -270F, 1000F, 80F,  1f, 1270F, "F1", 1) },
                { 4, new SensorTypeMapping(Units.DegreeCelsius, -180F, 1300F, 100F, 1f, 1570F, "F1", 1) },
                { 5, new SensorTypeMapping(Units.DegreeCelsius, -50F,  1768F, 300F, 1f, 1818F, "F1", 1) },
                { 6, new SensorTypeMapping(Units.DegreeCelsius, -50F,  1768F, 300F, 1f, 1818F, "F1", 1) },
                { 7, new SensorTypeMapping(Units.DegreeCelsius, 100F,  1820F, 400F, 1f, 1820F, "F1", 1) },
                { 8, new SensorTypeMapping(Units.DegreeCelsius, 100F,  900F,  80F,  1f, 1100F, "F1", 1) },
                { 9, new SensorTypeMapping(Units.DegreeCelsius, -200F,  600F,  100F, 1, 800F,  "F1", 1) },

                { 17, new SensorTypeMapping(Units.MilliVolt, -600F, 600F,50, 0.1f, 1200F, "F2", 2) },
                { 19, new SensorTypeMapping(Units.MilliVolt, -150F, 150F, 15, 0.01f, 300F, "F2", 2) },
                { 33, new SensorTypeMapping(Units.Volt, -28F, 28F, 2, 0.01f, 60F, "F3", 3) },
                { 35, new SensorTypeMapping(Units.Volt, -12F, 12F, 1, 0.01f, 60F, "F3", 3) },
                { 38, new SensorTypeMapping(Units.Volt, -300F, 300F, 100F, 0.1f, 600F, "F2", 2) },
                { 48, new SensorTypeMapping(Units.Ampere, -5F, 5F, 0.5F, OuptutMinSpan, 10F, "F1", 1) },
                { 49, new SensorTypeMapping(Units.MilliAmpere, -25F, 25F, 1, 0.002f, 50F, "F3", 3) },
				{ 64, new SensorTypeMapping(Units.DegreeCelsius, -200F, 850F,  OutputLowMaximum, 1F, 1050F, "F1", 1) }, //PT 100(IEC 751) 
                { 65, new SensorTypeMapping(Units.DegreeCelsius, -200F, 850F, OutputLowMaximum, 1F, 1050F, "F1", 1) },  //PT 1000(IEC751)
                { 66, new SensorTypeMapping(Units.DegreeCelsius, -200F, 850F,OutputLowMaximum, 1F, 1050F, "F1", 1) }, //JPT 100(DIN 43760)
                { 67, new SensorTypeMapping(Units.DegreeCelsius, -80F,  320F,  15F, 1F, 400F,  "F1", 1) }, //Ni 100 (DIN 43760)
                { 68, new SensorTypeMapping(Units.DegreeCelsius, -100F, 260F, OutputLowMaximum, 1F, 360F,  "F1", 1) }, //Ni 1000
                { 81, new SensorTypeMapping(Units.KiloOhm, 0F, 12F, 0.5F,OuptutMinSpan, 12F, "F3", 3,1000) },//Resistance 0 to 12 kOhm (Kilo factor)
                { 84, new SensorTypeMapping(Units.Ohm, 0F, 1500F, 100F, 0.1f, 1500F, "F1", 1) },
                { 85, new SensorTypeMapping(Units.Ohm, 0F, 750F, 50F, 0.1f, 750F, "F1", 1) },
                { 96, new SensorTypeMapping(Units.Percentage, 0F, 100F, 1F, 0.1f, 100F, "F1", 1) },
                { 116, new SensorTypeMapping(Units.MilliVoltAc, 0F, 1000F, 300F, 0.1f, 1000F, "F4", 4) }, //1 V AC
                 { 112, new SensorTypeMapping(Units.VoltAc, 0F, 250F,100F, 0.1f, 250F, "F2", 2) } }; //250 V AC
        }

        /// <summary>
        /// Reading PackUriHelper.UriSchemePack forces PackUriHelper's static initialization, which
        /// registers the pack URI scheme so pack URIs can be parsed; the value itself is discarded.
        /// The Assembly.Load calls run in sequence, and the method returns only if all of them
        /// succeed.
        /// </summary>
        public static void EnableUriSupportAndLoadRequiredAssemblies()
        {
            // Enable URI support
            var dummy = PackUriHelper.UriSchemePack;
            var application = Application.Current;

            // Update Assembly Reference
            Assembly.Load("dtmMANAGER3Library.Gui.PriveLor, Version=1.6.14318.9, Culture=neutral, PublicKeyToken=31f9d538e5f765c7");
            // Each load uses a full display name with version, culture and public key token, so
            // only that exact identity satisfies it. A failure throws FileNotFoundException or
            // FileLoadException and skips the loads after it.
            Assembly.Load("DevExpress.Xpf.Charts.v15.2, Version=15.2.7.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a");
            Assembly.Load("Xceed.Wpf.Toolkit, Version=2.6.0.0, Culture=neutral, PublicKeyToken=3e4669d2f30244f4");

        }

        #endregion


        #region Subs and Functions

        //Common
        public enum OnOffStates
        {
            Off = 0x00,
            On = 0x01
        }

        public enum SimulationStates
        {
            /// <summary>
            /// The explicit values pin the numeric codes, so reordering or renaming members cannot
            /// change what is sent.
            /// </summary>
            STOP = 0x00,
            START = 0x01
        }

        public enum Act20pPriveLorCalibrationFunctions
        {
            /// <summary>
            /// These calibration steps use different values from the output calibration types in
            /// Act20pPriveLorCalibrationData. The two sets are not interchangeable.
            /// </summary>
            OutputUpCoarse = 0x00,
            OutputDownCoarse = 0x01,
            OutputUpFine = 0x02,
            OutputDownFine = 0x03,
            OutputHighCheckCalibration = 0x04,
            OutputLowCheckCalibration = 0x05,
            OutputReturnToNormalMode = 0x06,
            // The steps the calibration UI names by command parameter: output end points and the
            // end of the output calibration.
            HighCurrentOutput = 0x07,
            LowCurrentOutput = 0x08,
            HighVoltageOutput = 0x09,
            LowVoltageOutput = 0x0A,
            RTDOutput = 0x0B,
            OutputEndCalibration = 0x0C
        }

        //Sub Functions FC70
        public enum Act20pPriveLorSpecificSubFunctions
        {
            /// <summary>
            /// The codes are not contiguous: they jump from 0x06 to 0x11 and then to 0x38, so they
            /// cannot be derived from member order.
            /// </summary>
            EnableUserCalibrationMode = 0x00,
            RetrieveUserCalibrationData = 0x01,
            RestoreUserCalibrationData = 0x02,
            CalibrateInput = 0x03,
            CalibrateOutput = 0x04,
            ChangePassword = 0x05,
            EnableDisableConfigurationMode = 0x06,
            ControlOutput = 0x11,
            CopyFactoryCalDataToUserCalData = 0x38,
        }

        //Calibration Data for CalibrateInput
        public enum Act20pPriveLorCalibrationData
        {
            /// <summary>
            /// The input codes group by high nibble: millivolt codes are 0x1_, volt codes 0x2_ and
            /// milliamp codes 0x3_. The resistance codes 80 to 85, written in decimal, are 0x50 to
            /// 0x55.
            /// </summary>
            InputMilliVoltRange1 = 0x10,
            InputMilliVoltRange2 = 0x11,
            InputMilliVoltRange3 = 0x12,
            InputMilliVoltRange4 = 0x13,
            InputMilliVoltRange5 = 0x14,
            InputMilliVoltRange6 = 0x15,
            InputVoltRange1 = 0x20,
            InputVoltRange2 = 0x21,
            InputVoltRange3 = 0x22,
            InputVoltRange4 = 0x23,
            InputVoltRange5 = 0x24,
            /// <summary>
            /// The zero-input code 0x25 sits between range 5 (0x24) and range 6 (0x26), so numeric
            /// order differs from declaration order.
            /// </summary>
            InputVoltRange6 = 0x26,
            InputVoltZeroInputRange = 0x25,
            InputMilliAmpRange1 = 0x30,
            InputMilliAmpRange2 = 0x31,
            InputMilliAmpRange3 = 0x32,
            InputMilliAmpRange4 = 0x33,
            InputMilliAmpRange5 = 0x34,
            InputMilliAmpRange6 = 0x35,
            InputResistanceRange1 = 80,
            InputResistanceRange2 = 81,
            InputResistanceRange3 = 82,
            InputResistanceRange4 = 83,
            InputResistanceRange5 = 84,
            InputResistanceRange6 = 85,
            Input250VacRange1 = 112,
            Input250VacZeroInputRange = 119,
            Input1VacRange1 = 116,
            Input1VacZeroInputRange = 123,

            //Calibration Type for CalibrateOutput
            OutputLowCheckCalibration = 0x00,
            OutputLowDownCoarse = 0x01,
            OutputLowDownFine = 0x02,
            OutputLowUpCoarse = 0x03,
            OutputLowUpFine = 0x04,
            /// <summary>
            /// Values 0x10 to 0x14 are also used by InputMilliVoltRange1 to InputMilliVoltRange5.
            /// C# allows duplicate enum values, but then Enum.ToString and Enum.GetName may return
            /// either name, so the sub-function being sent, not the value, decides which meaning
            /// applies.
            /// </summary>
            OutputHighCheckCalibration = 0x10,
            OutputHighDownCoarse = 0x11,
            OutputHighDownFine = 0x12,
            OutputHighUpCoarse = 0x13,
            OutputHighUpFine = 0x14,
            OutputReturnToNormalMode = 0x40,
        }

        public enum Act20pPriveLorAnalogOutputSimulation
        {
            ToggleAnalogOutputOn = 0x09,
            ForceAnalogOutputNormalOperation = 0x08
        }

        public enum Act20pPriveLorAlarmSimulation
        {
            /// <summary>
            /// These two codes and ForceAlarmOn and ForceAlarmOff use separate values. The timed
            /// and untimed forms are distinct commands, not one command with a flag.
            /// </summary>
            ForceAlarmOnFor10Seconds = 0x19, // time constrained
            ForceAlarmOffFor10Seconds = 0x1A, // time constrained
            ForceAlarmOn = 0x1D,
            ForceAlarmOff = 0x1E,
            ForceAlarmNormalOperation = 0x18
        }

        #endregion
    }
}
