namespace Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations
{
    /// <summary>
    /// Class to get the integer values for the calibration points.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("T4", "x")]
    public static class CalibrationPointsValues
    {
        
        // Voltage
        public const int Voltage_150mV = 19;
        
        public const int Voltage_600mV = 17;
        
        public const int Voltage_300V = 32;
        
        public const int Voltage_30V = 33;
        
        // Current
        public const int Current_5A = 48;
        
        public const int Current_25mA = 49;
        
        // RES
        public const int RES_750 = 64;
        
        public const int RES_1k5 = 65;
        
        public const int RES_12k = 66;
    }
}
