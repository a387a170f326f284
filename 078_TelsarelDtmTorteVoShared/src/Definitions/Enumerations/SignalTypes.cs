namespace Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations
{

    using System;
    
    
    /// <summary>
    /// Enum for SignalTypes.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("T4", "x")]
    public enum SignalTypes
    {
        // Thermocouple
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
        
        // Voltage
        Voltage_600mV = 17,
        
        Voltage_150mV = 19,
        
        Voltage_300V = 32,
        
        Voltage_30V = 33,
        
        // Current
        Current_5A = 48,
        
        Current_25mA = 49,
        
        // RTD
        RTD_PT100 = 64,
        
        RTD_PT200 = 65,
        
        RTD_PT1000 = 66,
        
        RTD_Ni120 = 67,
        
        RTD_Cu10 = 68,
        
        // RES
        RES_12k = 81,
        
        RES_1k5 = 84,
        
        RES_750 = 85,
        
        // Potentiometer
        Potentiometer = 96,
    }
}
