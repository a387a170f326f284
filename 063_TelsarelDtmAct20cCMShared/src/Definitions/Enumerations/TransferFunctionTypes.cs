using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    /// <summary>
    /// Declares the values for the transfer function
    /// </summary>
    [GeneratedCode("T4", "x")]
    public enum TransferFunctionTypes
    {
        /// <summary>
        /// Transfer function is direct acting.
        /// </summary>
        DirectActing = 0,

        /// <summary>
        /// Transfer function is reverse acting.
        /// </summary>
        ReverseActing = 1
    }
}
