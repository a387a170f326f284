/*
 * Nests one static class per diagnosis or alarm state parameter, each holding its parameter id as
 * Id.
 */
using Telsarel.Dtm.Act20cCM.Shared.Definitions;

namespace Telsarel.Dtm.Act20cCM.Shared
{
    /// <summary>
    /// The parameters of the diagnosis and alarm states; each names its parameter id.
    /// </summary>
    public static class DiagnosticParameters
    {
        public static class AlarmAndRelayStatus { public const string Id = ParameterIds.AlarmAndRelayStatus; }
        /// <summary>
        /// These four alarm states follow the same HighHigh, High, Low and LowLow set as the limit
        /// alarms in AlarmParameters.
        /// </summary>
        public static class HighAlarmState { public const string Id = ParameterIds.HighAlarmState; }
        public static class HighHighAlarmState { public const string Id = ParameterIds.HighHighAlarmState; }
        public static class LowAlarmState { public const string Id = ParameterIds.LowAlarmState; }
        public static class LowLowAlarmState { public const string Id = ParameterIds.LowLowAlarmState; }
        /// <summary>
        /// The setup and status ids come as a pair.
        /// </summary>
        public static class NE107PrimDiagSetup01To08 { public const string Id = ParameterIds.NE107PrimDiagSetup01To08; }
        public static class NE107PrimDiagStatus01To08 { public const string Id = ParameterIds.NE107PrimDiagStatus01To08; }
        public static class RelayStatus { public const string Id = ParameterIds.RelayStatus; }
    }
}
