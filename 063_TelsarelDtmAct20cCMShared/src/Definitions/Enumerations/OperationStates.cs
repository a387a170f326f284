#pragma warning disable CA1720 // Enum Value Identifier contains type name //Bluetooth Compatibility
using System.CodeDom.Compiler;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    /// <summary>
    /// Declares the values for the operation states
    /// </summary>
    [GeneratedCode("T4", "x")]
    public enum OperationStates
    {
        /// <summary>
        /// Operation state is off.
        /// </summary>
        Off = 0,

        /// <summary>
        /// Operation state is on.
        /// </summary>
        On = 1
    }
}
#pragma warning restore CA1720 // Enum Value Identifier contains type name //Bluetooth Compatibility
