namespace Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations
{

    using System;
    
    
    /// <summary>
    /// Enum for SincFilterTypes.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("T4", "x")]
    public enum SincFilterTypes
    {
        FastSettling = 0,
        
        Sinc2 = 1,
        
        Sinc3 = 2,
        
        Auto = 3,
    }
}
