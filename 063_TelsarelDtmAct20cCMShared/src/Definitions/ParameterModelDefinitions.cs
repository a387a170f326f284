/*
 * Gives each device parameter id a named constant, taking every value from ParameterIds, and sorts
 * ids into groups through five predicates. Each predicate answers true only for an exact,
 * case-sensitive match against its own string literals. The predicates do not read the constants
 * above, so a changed ParameterIds value does not reach them, and the two must be kept in step by
 * hand. Callers pass an id string and get a yes or no back; there is no shared state, so the
 * predicates may be called in any order. The hysteresis, delay and alarm-level groups all fall
 * inside the scaled set, while the device-only group shares no id with it.
 */
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions
{
    public static class ParameterModelDefinitions
    {
        // Parameter ids by the names the device model definition reads them (see ParameterIds).
        public const string AIRangeParameterId = ParameterIds.AIRange;
        public const string AISimulationValueParameterId = ParameterIds.AISimulationValue;
        public const string AIThresholdHysteresisParameterId = ParameterIds.AIThresholdHysteresis;
        public const string AIThresholdValueParameterId = ParameterIds.AIThresholdValue;
        /// <summary>
        /// Names ending in _Virtual still take the plain ParameterIds value, so
        /// AIValue_VirtualParameterId holds the same id as ParameterIds.AIValue.
        /// </summary>
        public const string AIValue_VirtualParameterId = ParameterIds.AIValue;
        public const string AOFaultBehaviorParameterId = ParameterIds.AOFaultBehavior;
        public const string AORangeParameterId = ParameterIds.AORange;
        public const string AOSimulationValueParameterId = ParameterIds.AOSimulationValue;
        public const string AOSubstituteValueParameterId = ParameterIds.AOSubstituteValue;
        public const string AOValue_VirtualParameterId = ParameterIds.AOValue;
        public const string DeviceTagParameterId = ParameterIds.DeviceTag;
        public const string HighHighLimitAlarmHysteresisParameterId = ParameterIds.HighHighLimitAlarmHysteresis;
        public const string HighHighLimitAlarmLevelParameterId = ParameterIds.HighHighLimitAlarmLevel;
        public const string HighHighLimitAlarmOffDelayParameterId = ParameterIds.HighHighLimitAlarmOffDelay;
        public const string HighHighLimitAlarmOnDelayParameterId = ParameterIds.HighHighLimitAlarmOnDelay;
        public const string HighLimitAlarmHysteresisParameterId = ParameterIds.HighLimitAlarmHysteresis;
        public const string HighLimitAlarmLevelParameterId = ParameterIds.HighLimitAlarmLevel;
        public const string HighLimitAlarmOffDelayParameterId = ParameterIds.HighLimitAlarmOffDelay;
        public const string HighLimitAlarmOnDelayParameterId = ParameterIds.HighLimitAlarmOnDelay;
        public const string LimitAlarmMaxValue_VirtualParameterId = ParameterIds.LimitAlarmMaxValue;
        public const string LimitAlarmMinValue_VirtualParameterId = ParameterIds.LimitAlarmMinValue;
        public const string LowLimitAlarmHysteresisParameterId = ParameterIds.LowLimitAlarmHysteresis;
        public const string LowLimitAlarmLevelParameterId = ParameterIds.LowLimitAlarmLevel;
        public const string LowLimitAlarmOffDelayParameterId = ParameterIds.LowLimitAlarmOffDelay;
        public const string LowLimitAlarmOnDelayParameterId = ParameterIds.LowLimitAlarmOnDelay;
        public const string LowLowLimitAlarmHysteresisParameterId = ParameterIds.LowLowLimitAlarmHysteresis;
        public const string LowLowLimitAlarmLevelParameterId = ParameterIds.LowLowLimitAlarmLevel;
        public const string LowLowLimitAlarmOffDelayParameterId = ParameterIds.LowLowLimitAlarmOffDelay;
        public const string LowLowLimitAlarmOnDelayParameterId = ParameterIds.LowLowLimitAlarmOnDelay;
        public const string ModuleAddressParameterId = ParameterIds.ModuleAddress;
        public const string OrderNumberParameterId = ParameterIds.OrderNumber;

        /// <summary>
        /// True for 25 ids: the threshold, substitute, simulation and live analog values, the
        /// limit-alarm bounds, and every hysteresis, level and delay id of the alarm groups. For
        /// example, "HighLimitAlarmOnDelay" returns true here and also from IsDelayParameter, while
        /// "DeviceTag" or "ModuleAddress" fall to default and give false.
        /// </summary>
        public static bool IsScaledIntParameter(string parameterId)
        {
            // A null id matches no case, so it returns false rather than throwing; case also
            // matters, so "aivalue" gives false.
            switch (parameterId)
            {
                case "AOSubstituteValue":
                case "AIThresholdValue":
                case "AIThresholdHysteresis":
                case "HighHighLimitAlarmLevel":
                case "HighHighLimitAlarmHysteresis":
                case "HighLimitAlarmLevel":
                case "HighLimitAlarmHysteresis":
                case "LowLimitAlarmLevel":
                case "LowLimitAlarmHysteresis":
                case "LowLowLimitAlarmLevel":
                case "LowLowLimitAlarmHysteresis":
                case "HighHighLimitAlarmOnDelay":
                case "HighHighLimitAlarmOffDelay":
                case "HighLimitAlarmOnDelay":
                case "HighLimitAlarmOffDelay":
                case "LowLimitAlarmOnDelay":
                case "LowLimitAlarmOffDelay":
                case "LowLowLimitAlarmOnDelay":
                case "LowLowLimitAlarmOffDelay":
                case "AIValue":
                case "AOValue":
                case "LimitAlarmMaxValue":
                case "LimitAlarmMinValue":
                case "AISimulationValue":
                case "AOSimulationValue":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Of this group's four ids, only OrderNumber has a constant above, and none of the four is
        /// a scaled id.
        /// </summary>
        public static bool IsDeviceOnlyParameter(string parameterId)
        {
            switch (parameterId)
            {
                case "OrderNumber":
                case "SerialNumber":
                case "HardwareVersion":
                case "SoftwareVersion":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Five ids: the analog-input threshold hysteresis and one hysteresis for each alarm band
        /// (high-high, high, low, low-low); each of them also passes IsScaledIntParameter.
        /// </summary>
        public static bool IsHysteresisParameter(string parameterId)
        {
            switch (parameterId)
            {
                case "AIThresholdHysteresis":
                case "HighHighLimitAlarmHysteresis":
                case "HighLimitAlarmHysteresis":
                case "LowLimitAlarmHysteresis":
                case "LowLowLimitAlarmHysteresis":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Eight ids, an on-delay and an off-delay for each of the four alarm bands; the
        /// analog-input threshold has no delay in this list.
        /// </summary>
        public static bool IsDelayParameter(string parameterId)
        {
            switch (parameterId)
            {
                case "HighHighLimitAlarmOnDelay":
                case "HighHighLimitAlarmOffDelay":
                case "HighLimitAlarmOnDelay":
                case "HighLimitAlarmOffDelay":
                case "LowLimitAlarmOnDelay":
                case "LowLimitAlarmOffDelay":
                case "LowLowLimitAlarmOnDelay":
                case "LowLowLimitAlarmOffDelay":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only the four band levels count here; "AIThresholdValue", though a scaled threshold,
        /// gives false, as do the LimitAlarmMaxValue and LimitAlarmMinValue bounds.
        /// </summary>
        public static bool IsAlarmLevelParameter(string parameterId)
        {
            switch (parameterId)
            {
                case "HighLimitAlarmLevel":
                case "HighHighLimitAlarmLevel":
                case "LowLowLimitAlarmLevel":
                case "LowLimitAlarmLevel":
                    return true;
                default:
                    return false;
            }
        }
    }
}
