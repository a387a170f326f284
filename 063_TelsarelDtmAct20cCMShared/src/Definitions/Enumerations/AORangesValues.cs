using System.CodeDom.Compiler;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4","x")]
    public static class AORangesValues
    {
        /// <summary>
        /// The ao range is in voltage mode from 0 to 10 volt.
        /// </summary>
        public const int Voltage_0_10V = 0;

        /// <summary>
        /// The ao range is in voltage mode from 2 to 10 volt.
        /// </summary>
        public const int Voltage_2_10V = 1;

        /// <summary>
        /// The ao range is in voltage mode from 0 to 5 volt.
        /// </summary>
        public const int Voltage_0_5V = 2;

        /// <summary>
        /// The ao range is in voltage mode from 1 to 5 volt.
        /// </summary>
        public const int Voltage_1_5V = 3;

        /// <summary>
        /// The ao range is in voltage mode from -5 to 5 volt.
        /// </summary>
        public const int Voltage_m5_5V = 4;

        /// <summary>
        /// The ao range is in voltage mode from -10 to 10 volt.
        /// </summary>
        public const int Voltage_m10_10V = 5;

        /// <summary>
        /// The ao range is in current mode from 0 to 20 milli ampere.
        /// </summary>
        public const int Current_0_20mA = 6;

        /// <summary>
        /// The ao range is in current mode from 4 to 20 milli ampere.
        /// </summary>
        public const int Current_4_20mA = 7;

        /// <summary>
        /// The ao range is in current mode from -20 to 20 milli ampere.
        /// </summary>
        public const int Current_m20_20mA = 8;
    }
}
