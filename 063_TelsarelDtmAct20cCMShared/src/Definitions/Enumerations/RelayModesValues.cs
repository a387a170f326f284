using System.CodeDom.Compiler;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4", "x")]
    public static class RelayModesValues
    {
        /// <summary>
        /// Relay in energized mode.
        /// </summary>
        public const int EnergizedOnAlarm = 0;

        /// <summary>
        /// Relay in deenergized mode.
        /// </summary>
        public const int DeenergizedOnAlarm = 1;
    }
}
