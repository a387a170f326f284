using System.CodeDom.Compiler;

namespace Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4", "x")]
    public enum CalibrationPoints
    {
        Voltage_150mV = 19,
        Voltage_600mV = 17,
        Voltage_300V = 32,
        Voltage_30V = 33,
        Current_5A = 48,
        Current_25mA = 49,
        RES_750 = 64,
        RES_1k5 = 65,
        RES_12k = 66,
    }
}
