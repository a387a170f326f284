using System.CodeDom.Compiler;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4","x")]
    public static class TransferFunctionTypesValues
    {
        /// <summary>
        /// Transfer function in direct acting.
        /// </summary>
        public const int DirectActing = 0;

        /// <summary>
        /// Transfer function in reverse acting.
        /// </summary>
        public const int ReverseActing = 1;
    }
}
