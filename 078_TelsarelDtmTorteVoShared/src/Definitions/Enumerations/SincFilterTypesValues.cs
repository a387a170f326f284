namespace Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations
{
    /// <summary>
    /// Class to get the integer values for the SincFilterTypes enumeration.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("T4", "x")]
    public static class SincFilterTypesValues
    {
        
        public const int FastSettling = 0;
        
        public const int Sinc2 = 1;
        
        public const int Sinc3 = 2;
        
        public const int Auto = 3;
    }
}
