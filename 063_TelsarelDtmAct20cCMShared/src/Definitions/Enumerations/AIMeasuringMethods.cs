using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    /// <summary>
    /// Declares the values for the AI Measuring Method
    /// </summary>
    [GeneratedCode("T4", "x")]
    public enum AIMeasuringMethods
    {
        /// <summary>
        /// AI measuring method TrueRMS.
        /// </summary>
        TrueRMS = 0,

        /// <summary>
        /// AI measuring method Arithmetic Average.
        /// </summary>
        ArithmeticAverage = 1,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        Scaled = 2,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        Single = 3
    }
}
