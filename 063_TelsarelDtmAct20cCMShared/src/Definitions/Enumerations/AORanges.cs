using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    /// <summary>
    /// Declares the values for the analog output range
    /// </summary>
    [GeneratedCode("T4", "x")]
    public enum AORanges
    {
        /// <summary>
        /// The ao range is in voltage mode from 0 to 10 volt.
        /// </summary>
        Voltage_0_10V = 0,

        /// <summary>
        /// The ao range is in voltage mode from 2 to 10 volt.
        /// </summary>
        Voltage_2_10V = 1,

        /// <summary>
        /// The ao range is in voltage mode from 0 to 5 volt.
        /// </summary>
        Voltage_0_5V = 2,

        /// <summary>
        /// The ao range is in voltage mode from 1 to 5 volt.
        /// </summary>
        Voltage_1_5V = 3,

        /// <summary>
        /// The ao range is in voltage mode from -5 to 5 volt.
        /// </summary>
        Voltage_m5_5V = 4,

        /// <summary>
        /// The ao range is in voltage mode from -10 to 10 volt.
        /// </summary>
        Voltage_m10_10V = 5,

        /// <summary>
        /// The ao range is in current mode from 0 to 20 milli ampere.
        /// </summary>
        Current_0_20mA = 6,

        /// <summary>
        /// The ao range is in current mode from 4 to 20 milli ampere.
        /// </summary>
        Current_4_20mA = 7,

        /// <summary>
        /// The ao range is in current mode from -20 to 20 milli ampere.
        /// </summary>
        Current_m20_20mA = 8,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        Current2To20MA = 9,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        Temperature = 10,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        In0_0To2_5V = 11,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        In1_2_5To5V = 12,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        In2_AmplificationFactor2V5To10V = 13,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        In3_AmplificationFactor2V5To10V = 14,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        In4_0to20mA = 15,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        In5_0to20mA = 16,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        Out0To10V = 17,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        Out0to20mA = 18,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        Out2_In2 = 19,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        Minus2_5_to_2_5_V = 20
    }
}
