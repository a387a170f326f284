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
        None = 3,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        Setback_to_startup_value_0_0_mA = 4,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        Go_to_lower_limit_1_2_mA = 5,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        Go_to_lower_limit_2_2_mA = 6,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        SubstituteValueWithTryRecovery = 7,

        /// <summary>Named by rules written for another device variant; this device does not report it.</summary>
        SubstituteValueWithoutTryRecovery = 8
    }
}
