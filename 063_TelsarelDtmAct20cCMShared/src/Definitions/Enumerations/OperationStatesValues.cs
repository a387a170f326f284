using System.CodeDom.Compiler;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4", "x")]
    public static class OperationStatesValues
    {
        /// <summary>
        /// Operation state off.
        /// </summary>
        public const int Off = 0;

        /// <summary>
        /// Operation state on.
        /// </summary>
        public const int On = 1;
    }
}
