using System.CodeDom.Compiler;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4","x")]
    public static class AOFaultBehaviorsValues
    {
        /// <summary>
        /// Analogue output up to 23 mA
        /// </summary>
        public const int OutputUpscale = 0;

        /// <summary>
        /// Analogue output downscale, 3.5 mA
        /// </summary>
        public const int OutputDownscale = 1;

        /// <summary>
        /// Analogue output switches to substitute value
        /// </summary>
        public const int OutputSubstituteValue = 2;

        /// <summary>
        /// No reaction, last valid output value remains
        /// </summary>
        public const int None = 3;
    }
}
