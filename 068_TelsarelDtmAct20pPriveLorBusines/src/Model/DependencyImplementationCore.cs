/*
 * Derives the dependent attributes of a sensor channel's parameters from the selected signal type,
 * alarm type and CJC temperature unit: engineering units, display formats, visibility flags and
 * rounded numeric values. Units, display formats and decimal resolution come from the shared
 * static table Definitions.SensorTypeMappings, indexed by the signal type's integer value. Some
 * paths change that shared state before reading it: UpdateScalingFactorForSensorType runs before
 * the engineering unit is chosen, and UpdateUnit rewrites the mapping from the CJC unit before
 * reading a unit. For Window alarms, trip and window are derived from high and low, or high and
 * low from trip and window, depending on which parameter started the change.
 */
namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model
{
    using System;
    using Common.BusinessLogic;
    using Common.BusinessLogic.Model;
    using SydaRio.DtmManager.Globalization;
    using Shared.Definitions;
    using Definitions = Shared.Definitions;
    using Enumerations = Shared.Definitions.Enumerations;

    /// <summary>
    /// Holds no state of its own; every lookup and update goes through the static members of
    /// Definitions.Definitions, so results depend on what earlier calls have written there.
    /// </summary>
    internal class DependencyImplementationCore : IDependencyImplementationCore
    {

        #region Methods

        /// <summary>
        /// Refreshes the scaling factor for the signal type first, then picks the unit from the CJC
        /// unit for temperature types, or from the mapping table for every other type.
        /// </summary>
        public Result<string> Update_EngineeringUnit_Value(Enumerations.SignalTypes sensorType, Enumerations.TemperatureUnits cJCTemperatureUnit, IChangeInfo changeInfo)
        {
            Definitions.Definitions.UpdateScalingFactorForSensorType((int)sensorType);

            // This test recurs throughout the class and selects the types whose unit follows the
            // CJC unit: values 64 to 68 or below 10. For example, 66 and 3 pass, while 69 and 10
            // fail.
            if (((int)sensorType >= 64 && (int)sensorType < 69) || (int)sensorType < 10)
            {
                // Any CJC unit other than Celsius falls through to Fahrenheit.
                if (cJCTemperatureUnit == Enumerations.TemperatureUnits.Celsius)
                {
                    return Common.Resources.Units.DegreeCelsius;
                }
                return Common.Resources.Units.DegreeFarenheit;
            }
            // The table must hold an entry at the signal type's integer value for this lookup to
            // succeed.
            return Definitions.Definitions.SensorTypeMappings[(int)sensorType].Unit;
        }

        public Result<string> Update_AlarmTrip_DisplayFormat(Enumerations.SignalTypes sensorType)
        {
            return GetDisplayFormatAccordingToSensorType(sensorType);
        }

        public Result<string> Update_AlarmHysteresis_DisplayFormat(Enumerations.SignalTypes sensorType)
        {
            return GetDisplayFormatAccordingToSensorType(sensorType);
        }

        public Result<string> Update_AlarmHigh_DisplayFormat(Enumerations.SignalTypes sensorType)
        {
            return GetDisplayFormatAccordingToSensorType(sensorType);
        }

        public Result<string> Update_AlarmLow_DisplayFormat(Enumerations.SignalTypes sensorType)
        {
            return GetDisplayFormatAccordingToSensorType(sensorType);
        }

        public Result<bool> Update_CJCTemperatureUnit_Visible(Enumerations.SignalTypes sensorType)
        {
            // Uses the same range test as Update_EngineeringUnit_Value, so the CJC unit is shown
            // only for the types whose unit it changes.
            return ((int)sensorType >= 64 && (int)sensorType < 69 || (int)sensorType< 10);
        }

        public Result<bool> Update_ThreeWireSensing_Visible(Enumerations.SignalTypes sensorType)
        {
            // This is a wider, inclusive range of 64 to 85. For example, type 75 shows three-wire
            // sensing but not the CJC unit.
            return ((int)sensorType >= 64 && (int)sensorType <= 85);
        }

        public Result<ResourceToken> Update_InputLow_Unit(Enumerations.SignalTypes sensorType, Enumerations.TemperatureUnits cjcTemperatureUnit)
        {
            return UpdateUnit(sensorType, cjcTemperatureUnit);
        }

        public Result<ResourceToken> Update_InputHigh_Unit(Enumerations.SignalTypes sensorType, Enumerations.TemperatureUnits cjcTemperatureUnit)
        {
            return UpdateUnit(sensorType, cjcTemperatureUnit);
        }

        public Result<ResourceToken> Update_AlarmTrip_Unit(Enumerations.SignalTypes sensorType, Enumerations.TemperatureUnits cjcTemperatureUnit)
        {
            return UpdateUnit(sensorType, cjcTemperatureUnit);
        }

        public Result<bool> Update_AlarmTrip_Visible(Enumerations.AlarmTypes alarmType)
        {
            // Trip and hysteresis are shown for High or Low alarms, while the high and low limits
            // are shown only for Window alarms, so the two groups never appear together.
            return (alarmType == Enumerations.AlarmTypes.High || alarmType == Enumerations.AlarmTypes.Low);
        }

        public Result<ResourceToken> Update_AlarmHysteresis_Unit(Enumerations.SignalTypes sensorType, Enumerations.TemperatureUnits cjcTemperatureUnit)
        {
            return UpdateUnit(sensorType, cjcTemperatureUnit);
        }

        public Result<bool> Update_AlarmHysteresis_Visible(Enumerations.AlarmTypes alarmType)
        {
            return (alarmType == Enumerations.AlarmTypes.High || alarmType == Enumerations.AlarmTypes.Low);
        }

        public Result<ResourceToken> Update_AlarmHigh_Unit(Enumerations.SignalTypes sensorType, Enumerations.TemperatureUnits cjcTemperatureUnit)
        {
            return UpdateUnit(sensorType, cjcTemperatureUnit);
        }

        public Result<bool> Update_AlarmHigh_Visible(Enumerations.AlarmTypes alarmType)
        {
            return (alarmType == Enumerations.AlarmTypes.Window);
        }

        public Result<ResourceToken> Update_AlarmLow_Unit(Enumerations.SignalTypes sensorType, Enumerations.TemperatureUnits cjcTemperatureUnit)
        {
            return UpdateUnit(sensorType, cjcTemperatureUnit);
        }

        public Result<bool> Update_AlarmLow_Visible(Enumerations.AlarmTypes alarmType)
        {
            return (alarmType == Enumerations.AlarmTypes.Window);
        }

        public Result<bool> Update_AlarmBurnoutAction_Visible(Enumerations.SignalTypes sensorType, Enumerations.AlarmTypes alarmType)
        {
            // Both conditions must hold: the alarm is enabled, and the signal type falls in the
            // CJC-dependent range.
            return (alarmType != Enumerations.AlarmTypes.Disabled && (((int)sensorType >= 64 && (int)sensorType < 69) || (int)sensorType < 10));
        }

        public Result<bool> Update_BurnOutAction_Visible(Enumerations.SignalTypes sensorType)
        {
            return ((int)sensorType >= 64 && (int)sensorType < 69 || (int)sensorType < 10);
        }

        public Result<ResourceToken> Update_InputValue_Unit(Enumerations.SignalTypes sensorType, Enumerations.TemperatureUnits cjcTemperatureUnit)
        {
            return UpdateUnit(sensorType, cjcTemperatureUnit);
        }

        private static Result<string> GetDisplayFormatAccordingToSensorType(Enumerations.SignalTypes sensorType)
        {
            return Definitions.Definitions.SensorTypeMappings[(int)sensorType].DisplayFormat;
        }

        /// <summary>
        /// For CJC-dependent types, the shared mapping is first rewritten for the given CJC unit,
        /// so the Unit read afterwards matches that unit. Reversing the two steps would return
        /// whatever unit an earlier call left behind. Other types read the table unchanged.
        /// </summary>
        private static Result<ResourceToken> UpdateUnit(Enumerations.SignalTypes sensorType, Enumerations.TemperatureUnits cjcTemperatureUnit)
        {
            if (((int)sensorType >= 64 && (int)sensorType < 69) || (int)sensorType < 10)
            {
                Definitions.Definitions.UpdateSensorTypeMapping(cjcTemperatureUnit);
            }
            return new ResourceToken(Definitions.Definitions.SensorTypeMappings[(int)sensorType].Unit);
        }

        public Result<string> Update_InputLow_DisplayFormat(Enumerations.SignalTypes sensorType)
        {
            return GetDisplayFormatAccordingToSensorType(sensorType);
        }

        public Result<string> Update_InputHigh_DisplayFormat(Enumerations.SignalTypes sensorType)
        {
            return GetDisplayFormatAccordingToSensorType(sensorType);
        }

        public Result<bool> Update_AlarmOutputType_Visible(Enumerations.AlarmTypes alarmType)
        {
            return (alarmType != Enumerations.AlarmTypes.Disabled);
        }

        public Result<float> Update_AlarmTrip_Value(Enumerations.AlarmTypes alarmType, float alarmHigh, float alarmLow, float alarmTrip, Enumerations.SignalTypes sensorType, IChangeInfo changeInfo)
        {
            // In Window mode, trip is the midpoint of high and low when high or low started the
            // change. For example, high 80 and low 20 give 80 - 60/2 = 50.
            if (alarmType == Enumerations.AlarmTypes.Window)
            {
                if (changeInfo.OriginalSourceOfChange == "AlarmHigh" || changeInfo.OriginalSourceOfChange == "AlarmLow")
                {
                    return (float)Math.Round(alarmHigh - (alarmHigh - alarmLow) / 2, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
                }
            }
            // Otherwise the value passes through, rounded to the type's Resolution decimals.
            // Math.Round rejects digit counts outside 0 to 15, and it rounds midpoints to even.
            return (float)Math.Round(alarmTrip, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }

        public Result<float> Update_AlarmWindow_Value(Enumerations.AlarmTypes alarmType, float alarmHigh, float alarmLow, float alarmWindow, Enumerations.SignalTypes sensorType, IChangeInfo changeInfo)
        {
            if (alarmType == Enumerations.AlarmTypes.Window)
            {
                if (changeInfo.OriginalSourceOfChange == "AlarmHigh" || changeInfo.OriginalSourceOfChange == "AlarmLow")
                {
                    // The window is the half-width of the band: (80 - 20) / 2 = 30 for the same
                    // example.
                    return (float)Math.Round((alarmHigh - alarmLow) / 2, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
                }
            }
            return (float)Math.Round(alarmWindow, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }

        public Result<float> Update_AlarmHigh_Value(Enumerations.AlarmTypes alarmType, float alarmTrip, float alarmWindow, float alarmHigh, Enumerations.SignalTypes sensorType, IChangeInfo changeInfo)
        {
            if (alarmType == Enumerations.AlarmTypes.Window)
            {
                // This is the inverse of the trip and window derivation: high = trip + window, so
                // 50 + 30 = 80. It reacts only to changes that started at trip or window, and the
                // trip and window methods react only to changes that started at high or low.
                if (changeInfo.OriginalSourceOfChange == "AlarmTrip" || changeInfo.OriginalSourceOfChange == "AlarmWindow")
                {
                    return (float)Math.Round(alarmTrip + alarmWindow, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
                }
            }
            return (float)Math.Round(alarmHigh, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }

        public Result<float> Update_AlarmHigh_Value_Offline(Enumerations.AlarmTypes alarmType, float alarmTrip, float alarmHigh, Enumerations.SignalTypes sensorType, IChangeInfo changeInfo)
        {
            // Offline, no derivation from trip is done; the stored high value is only rounded to
            // the type's resolution.
            return (float)Math.Round(alarmHigh, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }

        public Result<float> Update_AlarmLow_Value_Offline(Enumerations.AlarmTypes alarmType, float alarmTrip, float alarmLow, Enumerations.SignalTypes sensorType, IChangeInfo changeInfo)
        {
            return (float)Math.Round(alarmLow, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }

        public Result<float> Update_AlarmLow_Value(Enumerations.AlarmTypes alarmType, float alarmTrip, float alarmWindow, float alarmLow, Enumerations.SignalTypes sensorType, IChangeInfo changeInfo)
        {
            if (alarmType == Enumerations.AlarmTypes.Window)
            {
                if (changeInfo.OriginalSourceOfChange == "AlarmTrip" || changeInfo.OriginalSourceOfChange == "AlarmWindow")
                {
                    // Low = trip - window, so 50 - 30 = 20, which restores the original band.
                    return (float)Math.Round(alarmTrip - alarmWindow, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
                }
            }
            return (float)Math.Round(alarmLow, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }

        public Result<float> Update_InputLow_Value(float inputLow, Enumerations.SignalTypes sensorType, IChangeInfo changeInfo)
        {
            // Input limits and hysteresis are only rounded. For example, with Resolution 1, 12.37
            // becomes 12.4.
            return (float)Math.Round(inputLow, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }

        public Result<float> Update_InputHigh_Value(float inputHigh, Enumerations.SignalTypes sensorType, IChangeInfo changeInfo)
        {
            return (float)Math.Round(inputHigh, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }

        public Result<float> Update_AlarmHysteresis_Value(float alarmHysteresis, Enumerations.SignalTypes sensorType, IChangeInfo changeInfo)
        {
            return (float)Math.Round(alarmHysteresis, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }

        #endregion Methods
    }
}
