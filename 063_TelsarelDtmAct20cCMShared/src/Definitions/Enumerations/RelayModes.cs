#pragma warning disable CA1720 // Identifier contains type name
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    /// <summary>
    /// The enum for the relay mode
    /// </summary>
    [GeneratedCode("T4", "x")]
    public enum RelayModes
    {
        /// <summary>
        /// The relay is energized on alarm.
        /// </summary>
        EnergizedOnAlarm = 0,
        /// <summary>
        /// The relay is deenergized on alarm.
        /// </summary>
        DeenergizedOnAlarm = 1
    }
}
#pragma warning restore CA1720 // Identifier contains type name //Bluetooth Compatibility
