/*
 * Holds the ids of four limit alarms, HighHigh, High, Low and LowLow, each with the same five
 * settings: hysteresis, level, off delay, on delay and relay enable, which makes 20 ids in all.
 * Each setting is a nested static class with its parameter id as Id.
 */
using Telsarel.Dtm.Act20cCM.Shared.Definitions;

namespace Telsarel.Dtm.Act20cCM.Shared
{
    /// <summary>
    /// The parameters of the limit alarms; each names its parameter id.
    /// </summary>
    public static class AlarmParameters
    {
        /// <summary>
        /// These are the HighHigh alarm's five settings, and the High, Low and LowLow blocks below
        /// repeat them in the same alphabetical order.
        /// </summary>
        public static class HighHighLimitAlarmHysteresis { public const string Id = ParameterIds.HighHighLimitAlarmHysteresis; }
        /// <summary>
        /// Every alarm level, this one included, has a value rule in DependencyImplementationCore
        /// that takes the AI range and returns an empty result, so the raw value is left as it is.
        /// </summary>
        public static class HighHighLimitAlarmLevel { public const string Id = ParameterIds.HighHighLimitAlarmLevel; }
        public static class HighHighLimitAlarmOffDelay { public const string Id = ParameterIds.HighHighLimitAlarmOffDelay; }
        public static class HighHighLimitAlarmOnDelay { public const string Id = ParameterIds.HighHighLimitAlarmOnDelay; }
        public static class HighHighLimitAlarmRelayEnable { public const string Id = ParameterIds.HighHighLimitAlarmRelayEnable; }
        public static class HighLimitAlarmHysteresis { public const string Id = ParameterIds.HighLimitAlarmHysteresis; }
        /// <summary>
        /// The High, Low and LowLow levels also appear in the business logic's Constants, but
        /// HighHigh does not.
        /// </summary>
        public static class HighLimitAlarmLevel { public const string Id = ParameterIds.HighLimitAlarmLevel; }
        public static class HighLimitAlarmOffDelay { public const string Id = ParameterIds.HighLimitAlarmOffDelay; }
        public static class HighLimitAlarmOnDelay { public const string Id = ParameterIds.HighLimitAlarmOnDelay; }
        public static class HighLimitAlarmRelayEnable { public const string Id = ParameterIds.HighLimitAlarmRelayEnable; }
        public static class LowLimitAlarmHysteresis { public const string Id = ParameterIds.LowLimitAlarmHysteresis; }
        public static class LowLimitAlarmLevel { public const string Id = ParameterIds.LowLimitAlarmLevel; }
        public static class LowLimitAlarmOffDelay { public const string Id = ParameterIds.LowLimitAlarmOffDelay; }
        public static class LowLimitAlarmOnDelay { public const string Id = ParameterIds.LowLimitAlarmOnDelay; }
        public static class LowLimitAlarmRelayEnable { public const string Id = ParameterIds.LowLimitAlarmRelayEnable; }
        public static class LowLowLimitAlarmHysteresis { public const string Id = ParameterIds.LowLowLimitAlarmHysteresis; }
        public static class LowLowLimitAlarmLevel { public const string Id = ParameterIds.LowLowLimitAlarmLevel; }
        public static class LowLowLimitAlarmOffDelay { public const string Id = ParameterIds.LowLowLimitAlarmOffDelay; }
        public static class LowLowLimitAlarmOnDelay { public const string Id = ParameterIds.LowLowLimitAlarmOnDelay; }
        public static class LowLowLimitAlarmRelayEnable { public const string Id = ParameterIds.LowLowLimitAlarmRelayEnable; }
    }
}
