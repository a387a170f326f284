using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    /// <summary>
    /// The enum for the fault behaviors of the AO channel.
    /// </summary>
    [GeneratedCode("T4", "x")]
    public enum AOFaultBehaviors
    {
        /// <summary>
        /// Analogue output signal 23 mA
        /// </summary>
        OutputUpscale = 0,

        /// <summary>
        /// Analogue output downscale, 3.5 mA
        /// </summary>
        OutputDownscale = 1,

        /// <summary>
        /// Analogue output switches to substitute value
        /// </summary>
        OutputSubstituteValue = 2,

        /// <summary>
        /// No reaction, last valid output value remains
        /// </summary>
        None = 3
    }
}
