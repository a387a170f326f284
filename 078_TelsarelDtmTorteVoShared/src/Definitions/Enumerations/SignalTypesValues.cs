namespace Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations
{
    /// <summary>
    /// Class to get the integer values for the SignalTypes enumeration.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("T4", "x")]
    public static class SignalTypesValues
    {
        
        // Thermocouple
        public const int Thermocouple_K = 0;
        
        public const int Thermocouple_J = 1;
        
        public const int Thermocouple_T = 2;
        
        public const int Thermocouple_E = 3;
        
        public const int Thermocouple_N = 4;
        
        public const int Thermocouple_R = 5;
        
        public const int Thermocouple_S = 6;
        
        public const int Thermocouple_B = 7;
        
        public const int Thermocouple_L = 8;
        
        public const int Thermocouple_U = 9;
        
        // Voltage
        public const int Voltage_600mV = 17;
        
        public const int Voltage_150mV = 19;
        
        public const int Voltage_300V = 32;
        
        public const int Voltage_30V = 33;
        
        // Current
        public const int Current_5A = 48;
        
        public const int Current_25mA = 49;
        
        // RTD
        public const int RTD_PT100 = 64;
        
        public const int RTD_PT200 = 65;
        
        public const int RTD_PT1000 = 66;
        
        public const int RTD_Ni120 = 67;
        
        public const int RTD_Cu10 = 68;
        
        // RES
        public const int RES_12k = 81;
        
        public const int RES_1k5 = 84;
        
        public const int RES_750 = 85;
        
        // Potentiometer
        public const int Potentiometer = 96;
    }
}
