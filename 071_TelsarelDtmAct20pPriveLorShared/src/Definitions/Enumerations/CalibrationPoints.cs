namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("T4", "x")]
    public enum CalibrationPoints: int
    {

        Voltage_150mV_600mV_TC = 17,

        Current_25mA = 49,

        Current_5A = 48,

        Voltage_12V_28V = 33,

        RTD_LowRange = 85,

        RTD_HighRange = 81,

        /// <summary>
        /// Voltage: 600 mV (0-20mV only)
        /// Current: 5 A (50 mA - 20mA)
        /// RTD / Resistance: Limited to 750ohms, 1500ohms,
        /// 12kohms, PT100, PT200, PT1000,
        /// Ni120
        /// </summary>
        Output = 7,

        Voltage_200V = 38,

        Voltage_250Vac = 112,

        Voltage_1Vac = 116
    }

    [GeneratedCode("T4", "x")]
    public static class CalibrationPointsValues
    {

        public const System.Int32 Voltage_150mV_600mV_TC = 17;

        public const System.Int32 Current_25mA = 49;

        public const System.Int32 Current_5A = 48;

        public const System.Int32 Voltage_12V_28V = 33;

        public const System.Int32 RTD_LowRange = 85;

        public const System.Int32 RTD_HighRange = 81;

        /// <summary>
        /// Voltage: 600 mV (0-20mV only)
        /// Current: 5 A (50 mA - 20mA)
        /// RTD / Resistance: Limited to 750ohms, 1500ohms,
        /// 12kohms, PT100, PT200, PT1000,
        /// Ni120
        /// </summary>
        public const System.Int32 Output = 7;

        public const System.Int32 Voltage_300V = 38;

        public const System.Int32 Voltage_250Vac = 112;

        public const System.Int32 Voltage_1Vac = 116;
    }
}
