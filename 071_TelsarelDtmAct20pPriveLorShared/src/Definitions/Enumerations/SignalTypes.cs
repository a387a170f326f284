namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("T4", "x")]
    public enum SignalTypes: int
    {
        Thermocouple_K = 0,
        Thermocouple_J = 1,
        Thermocouple_T = 2,
        Thermocouple_E = 3,
        Thermocouple_N = 4,
        Thermocouple_R = 5,
        Thermocouple_S = 6,
        Thermocouple_B = 7,
        Thermocouple_L = 8,
        Thermocouple_U = 9,
        Voltage_600mV = 17,
        Voltage_150mV = 19,
        Voltage_28Vdc = 33,
        Voltage_12Vdc = 35,
        Voltage_300Vdc = 38,
        Current_5A = 48,
        Current_25mA = 49,
        RTD_PT100 = 64,
        RTD_PT200 = 65,
        RTD_PT1000 = 66,
        RTD_Ni120 = 67,
        RTD_Cu10 = 68,
        RES_12k = 81,
        RES_1k5 = 84,
        RES_750 = 85,
        Potentiometer = 96,
        AC_Voltage_250Vac = 112,
        AC_Voltage_1Vac = 116
    }

    [GeneratedCode("T4", "x")]
    public static class SignalTypesValues
    {

        public const System.Int32 Thermocouple_K = 0;

        public const System.Int32 Thermocouple_J = 1;

        public const System.Int32 Thermocouple_T = 2;

        public const System.Int32 Thermocouple_E = 3;

        public const System.Int32 Thermocouple_N = 4;

        public const System.Int32 Thermocouple_R = 5;

        public const System.Int32 Thermocouple_S = 6;

        public const System.Int32 Thermocouple_B = 7;

        public const System.Int32 Thermocouple_L = 8;

        public const System.Int32 Thermocouple_U = 9;

        public const System.Int32 Voltage_600mV = 17;

        public const System.Int32 Voltage_150mV = 19;

        public const System.Int32 Voltage_28Vdc = 33;

        public const System.Int32 Voltage_12Vdc = 35;

        public const System.Int32 Voltage_300Vdc = 38;

        public const System.Int32 Current_5A = 48;

        public const System.Int32 Current_25mA = 49;

        public const System.Int32 RTD_PT100 = 64;

        public const System.Int32 RTD_PT200 = 65;

        public const System.Int32 RTD_PT1000 = 66;

        public const System.Int32 RTD_Ni120 = 67;

        public const System.Int32 RTD_Cu10 = 68;

        public const System.Int32 RES_12k = 81;

        public const System.Int32 RES_1k5 = 84;

        public const System.Int32 RES_750 = 85;

        public const System.Int32 Potentiometer = 96;

        public const System.Int32 AC_Voltage_250Vac = 112;

        public const System.Int32 AC_Voltage_1Vac = 116;
    }
}
