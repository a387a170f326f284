using System.CodeDom.Compiler;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4","x")]
    public static class AIMeasuringMethodsValues
    {
        /// <summary>
        /// AI measuring method True RMS value.
        /// </summary>
        public const int TrueRMS = 0;

        /// <summary>
        /// AI measuring method arithmetic average value.
        /// </summary>
        public const int ArithmeticAverage = 1;
    }
}
