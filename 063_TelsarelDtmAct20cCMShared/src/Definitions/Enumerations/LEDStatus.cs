#pragma warning disable CA1720 // Enum Value Identifier contains type name //Bluetooth Compatibility
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    /// <summary>
    /// Declares the values for the LED status
    /// </summary>
    [GeneratedCode("T4", "x")]
    public enum LEDStatus
    {
        /// <summary>
        /// The led status is off.
        /// </summary>
        Off = 0,

        /// <summary>
        /// The led status is red permanent.
        /// </summary>
        PermanentRed = 1,

        /// <summary>
        /// The led status is red blinking.
        /// </summary>
        RedBlinking = 2,

        /// <summary>
        /// The led status is red flashing.
        /// </summary>
        RedFlashing = 3,

        /// <summary>
        /// The IO-line parameterization is intervened internally and an error occured.
        /// </summary>
        RedFlashingIllegalDipSwitch = 4,

        /// <summary>
        /// The led status is green permanent.
        /// </summary>
        PermanentGreen = 16,
    }
}
#pragma warning restore CA1720 // Enum Value Identifier contains type name //Bluetooth Compatibility
