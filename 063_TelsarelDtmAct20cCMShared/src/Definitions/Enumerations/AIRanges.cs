#pragma warning disable CA1720 // Identifier contains type name //Bluetooth Compatibility
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4", "x")]
    public enum AIRanges : int
    {
        /// <summary>
        /// Current 5A
        /// </summary>
        Current_5A = 0,
        /// <summary>
        /// Current 10A
        /// </summary>
        Current_10A = 2,
    }
}
#pragma warning restore CA1720 // Identifier contains type name
