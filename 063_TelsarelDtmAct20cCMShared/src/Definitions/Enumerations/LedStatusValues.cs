using System.CodeDom.Compiler;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4", "x")]
    public static class LEDStatusValues
    {
        /// <summary>
        /// The led status is off.
        /// </summary>
        public const int Off = 0;

        /// <summary>
        /// The led status is red permanent.
        /// </summary>
        public const int PermanentRed = 1;

        /// <summary>
        /// The led status is red blinking.
        /// </summary>
        public const int RedBlinking = 2;

        /// <summary>
        /// The led status is red flashing.
        /// </summary>
        public const int RedFlashing = 3;

        /// <summary>
        /// The IO-line parameterization is intervened internally and an error occured.
        /// </summary>
        public const int RedFlashingIllegalDipSwitch = 4;

        /// <summary>
        /// The led status is green permanent.
        /// </summary>
        public const int PermanentGreen = 16;
    }
}
