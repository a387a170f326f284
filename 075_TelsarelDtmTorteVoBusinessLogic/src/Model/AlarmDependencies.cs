using System;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.TorteVo.Shared;
using Telsarel.Dtm.TorteVo.Shared.Definitions;
using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Model
{
    /// <summary>
    /// Class of updater worker methods that contain the business logic regarding the alarms tab dependencies.
    /// </summary>
    internal class AlarmDependencies
    {
        #region Alarm part: Alarm1
        //Alarm1 High
        /// <summary>
        /// High value of alarm1 is needed offline
        /// </summary>
        /// <param name="alarm1High">Current high value of alarm1</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm1Type">Current alarm1 type value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm1HighValueOffline_New(float alarm1High, SignalTypes sensorType, AlarmTypes alarm1Type, IChangeInfo changeInfo)
        {
            // Rounds to the sensor's Resolution, a count of decimal places, so 12.3456 with a
            // resolution of 2 becomes 12.35. (int)sensorType is used as an index into
            // SensorTypeMappings, so every SignalTypes value passed here needs an entry at that
            // position. Math.Round accepts only 0 to 15 digits and throws outside that range.
            return new Result<float>((float)Math.Round(alarm1High, Definitions.SensorTypeMappings[(int)sensorType].Resolution));
        }

        /// <summary>
        /// High value of alarm1 is needed online
        /// </summary>
        /// <param name="alarm1High">Current high value of alarm1</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm1Type">Current alarm1 type value</param>
        /// <param name="alarm1TripRaw">Current alarm1 trip raw value</param>
        /// <param name="alarm1ResetRaw">Current alarm1 reset raw value</param>
        /// <param name="calData">Current processValue calibration data value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm1HighValueOnline_New(float alarm1High, SignalTypes sensorType, AlarmTypes alarm1Type,
            uint alarm1TripRaw, uint alarm1ResetRaw, uint calData, IChangeInfo changeInfo)
        {
            // The value is recomputed from the device registers only when a raw trip or reset
            // register, or the calibration data, triggered the change. A change that began at
            // SensorType or Alarm1Type is excluded even then. Any other source falls through to
            // the offline rounding below. CalData is matched on the direct source, while the
            // others are matched on the original source.
            if ((changeInfo.OriginalSourceOfChange != "SensorType") && (changeInfo.OriginalSourceOfChange != "Alarm1Type") &&
                ((changeInfo.OriginalSourceOfChange == "Alarm1TripRaw") ||
                (changeInfo.OriginalSourceOfChange == "Alarm1ResetRaw") ||
                (changeInfo.DirectSourceOfChange == "CalData")))
            {
                // The high value exists only for the OutOfRange alarm type. That matches
                // UpdateAlarmHighLowVisible.
                if (alarm1Type == AlarmTypes.Window)
                {
                    // These are unsigned register values. The high register is mirrored around
                    // trip by the trip-reset distance. For example, trip 1200 and reset 1000 give
                    // a hysteresis of 200 and a high of 1400.
                    var hysteresisRaw = alarm1TripRaw - alarm1ResetRaw;
                    var alarm1HighRaw = alarm1TripRaw + hysteresisRaw;

                    // The raw high value is scaled with the same conversion and calibration data
                    // as trip and reset, so all three stay in engineering units. It is then
                    // rounded to the sensor's resolution.
                    return new Result<float>((float)Math.Round(SensorDataConversionFactory.GetSensorTypeDataConversion(sensorType).ScaleFromRawValue(alarm1HighRaw, sensorType, calData), Definitions.SensorTypeMappings[(int)sensorType].Resolution));
                }
                // An empty result means the field has nothing to show for non-OutOfRange types.
                return Result<float>.Empty;
            }

            // In every path that does not read the registers, the current value is only
            // re-rounded, exactly as when offline.
            return UpdateAlarm1HighValueOffline_New(alarm1High, sensorType, alarm1Type, changeInfo);
        }

        //Alarm1Hysteresis
        /// <summary>
        /// Hysteresis value of alarm1 is needed offline
        /// </summary>
        /// <param name="alarm1Hysteresis">Current hysteresis value of alarm1</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm1Type">Current alarm1 type value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm1HysteresisValueOffline_new(float alarm1Hysteresis, SignalTypes sensorType, AlarmTypes alarm1Type, IChangeInfo changeInfo)
        {
            return new Result<float>((float)Math.Round(alarm1Hysteresis, Definitions.SensorTypeMappings[(int)sensorType].Resolution));
        }

        /// <summary>
        /// Hysteresis value of alarm1 is needed online
        /// </summary>
        /// <param name="alarm1Hysteresis">Current hysteresis value of alarm1</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm1Type">Current alarm1 type value</param>
        /// <param name="alarm1TripRaw">Current alarm1 trip raw value</param>
        /// <param name="alarm1ResetRaw">Current alarm1 reset raw value</param>
        /// <param name="calData">Current processValue calibration data value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm1HysteresisValueOnline_new(float alarm1Hysteresis, SignalTypes sensorType, AlarmTypes alarm1Type, uint alarm1TripRaw, uint alarm1ResetRaw, uint calData, IChangeInfo changeInfo)
        {
            // This uses the same source filter as the Alarm1 high value. Only raw trip/reset
            // register changes or a calibration change cause a recomputation from the device.
            if ((changeInfo.OriginalSourceOfChange != "SensorType") && (changeInfo.OriginalSourceOfChange != "Alarm1Type") &&
                ((changeInfo.OriginalSourceOfChange == "Alarm1TripRaw") ||
                (changeInfo.OriginalSourceOfChange == "Alarm1ResetRaw") ||
                (changeInfo.DirectSourceOfChange == "CalData")))
            {
                // Hysteresis applies only to the non-OutOfRange types. This mirrors
                // UpdateAlarmHysteresisVisible, which additionally requires automatic reset.
                if (alarm1Type != AlarmTypes.Window)
                {
                    // Both registers are scaled before subtracting, so the hysteresis is in
                    // engineering units rather than raw counts.
                    var dValueTrip = SensorDataConversionFactory.GetSensorTypeDataConversion(sensorType).ScaleFromRawValue(alarm1TripRaw, sensorType, calData);
                    var dValueReset = SensorDataConversionFactory.GetSensorTypeDataConversion(sensorType).ScaleFromRawValue(alarm1ResetRaw, sensorType, calData);
                    float a1Hysteresis = 0;

                    // The magnitude is taken so the result is non-negative whichever of trip and
                    // reset is higher. Trip 80.0 and reset 75.5 give 4.5, and so do trip 75.5 and
                    // reset 80.0.
                    if (dValueTrip > dValueReset)
                    {
                        a1Hysteresis = dValueTrip - dValueReset;
                    }
                    else
                    {
                        a1Hysteresis = dValueReset - dValueTrip;
                    }
                    return new Result<float>((float)Math.Round(a1Hysteresis, Definitions.SensorTypeMappings[(int)sensorType].Resolution));
                }
                return Result<float>.Empty;
            }

            return UpdateAlarm1HysteresisValueOffline_new(alarm1Hysteresis, sensorType, alarm1Type, changeInfo);
        }

        //Alarm1Low
        /// <summary>
        /// Low value of alarm1 is needed offline
        /// </summary>
        /// <param name="alarm1Low">Current low value of alarm1</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm1Type">Current alarm1 type value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm1LowValueOffline_New(float alarm1Low, SignalTypes sensorType, AlarmTypes alarm1Type, IChangeInfo changeInfo)
        {
            return new Result<float>((float)Math.Round(alarm1Low, Definitions.SensorTypeMappings[(int)sensorType].Resolution));
        }

        /// <summary>
        /// Low value of alarm1 is needed online
        /// </summary>
        /// <param name="alarm1Low">Current low value of alarm1</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm1Type">Current alarm1 type value</param>
        /// <param name="alarm1ResetRaw">Current alarm1 reset raw value</param>
        /// <param name="calData">Current processValue calibration data value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm1LowValueOnline_New(float alarm1Low, SignalTypes sensorType, AlarmTypes alarm1Type, uint alarm1ResetRaw, uint calData, IChangeInfo changeInfo)
        {
            // The low value depends only on the reset register, so a trip register change does not
            // refresh it.
            if ((changeInfo.OriginalSourceOfChange != "SensorType") && (changeInfo.OriginalSourceOfChange != "Alarm1Type") &&
                ((changeInfo.OriginalSourceOfChange == "Alarm1ResetRaw") ||
                (changeInfo.DirectSourceOfChange == "CalData")))
            {
                // For OutOfRange the reset register holds the low limit directly, so no hysteresis
                // arithmetic is needed.
                if (alarm1Type == AlarmTypes.Window)
                {
                    return new Result<float>(SensorDataConversionFactory.GetSensorTypeDataConversion(sensorType).ScaleFromRawValue(alarm1ResetRaw, sensorType, calData));
                }
                return Result<float>.Empty;
            }

            return UpdateAlarm1LowValueOffline_New(alarm1Low, sensorType, alarm1Type, changeInfo);
        }

        //Alarm1Trip
        /// <summary>
        /// Trip value of alarm1 is needed offline
        /// </summary>
        /// <param name="alarm1Trip">Current trip value of alarm1</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm1Type">Current alarm1 type value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm1TripValueOffline_New(float alarm1Trip, SignalTypes sensorType, AlarmTypes alarm1Type, IChangeInfo changeInfo)
        {
            return new Result<float>((float)Math.Round(alarm1Trip, Definitions.SensorTypeMappings[(int)sensorType].Resolution));
        }

        /// <summary>
        /// Trip value of alarm1 is needed online
        /// </summary>
        /// <param name="alarm1Trip">Current trip value of alarm1</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm1Type">Current alarm1 type value</param>
        /// <param name="alarm1TripRaw">Current alarm1 trip raw value</param>
        /// <param name="calData">Current processValue calibration data value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm1TripValueOnline_New(float alarm1Trip, SignalTypes sensorType, AlarmTypes alarm1Type,
            uint alarm1TripRaw, uint calData, IChangeInfo changeInfo)
        {
            // The trip value depends only on the trip register, so a reset register change does
            // not refresh it.
            if ((changeInfo.OriginalSourceOfChange != "SensorType") && (changeInfo.OriginalSourceOfChange != "Alarm1Type") &&
                ((changeInfo.OriginalSourceOfChange == "Alarm1TripRaw") ||
                (changeInfo.DirectSourceOfChange == "CalData")))
            {
                // For OutOfRange the trip register feeds the high/low pair instead, and the trip
                // field itself is hidden, as in UpdateAlarmTripVisible.
                if (alarm1Type != AlarmTypes.Window)
                {
                    return new Result<float>(SensorDataConversionFactory.GetSensorTypeDataConversion(sensorType).ScaleFromRawValue(alarm1TripRaw, sensorType, calData));
                }
                return Result<float>.Empty;
            }

            return UpdateAlarm1TripValueOffline_New(alarm1Trip, sensorType, alarm1Type, changeInfo);
        }
        #endregion

        #region Alarm part: Alarm2
        //Alarm2High
        /// <summary>
        /// High value of alarm2 is needed offline
        /// </summary>
        /// <param name="alarm2High">Current high value of alarm2</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm2Type">Current alarm2 type value</param>
        /// <param name="alarm2SameAsAlarm1">Current alarm2SameAsAlarm1 value</param>
        /// <param name="alarm1HighCopy">High value of alarm1 copy value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm2HighValueOffline_New(float alarm2High, SignalTypes sensorType, AlarmTypes alarm2Type,
            bool alarm2SameAsAlarm1, float alarm1HighCopy, IChangeInfo changeInfo)
        {
            // Alarm2 takes Alarm1's high value when the "same as" flag was toggled, or when
            // Alarm1High itself changed. Otherwise it keeps its own value.
            if ((changeInfo.OriginalSourceOfChange == "Alarm2SameAsAlarm1") ||
                (changeInfo.OriginalSourceOfChange == "Alarm1High"))
            {
                // When the flag is off, an empty result is returned. Alarm2 then keeps what it had
                // rather than being overwritten.
                if (alarm2SameAsAlarm1)
                {
                    // The copy is passed through without re-rounding. It comes from Alarm1's
                    // field, which its own updaters round to the same sensor resolution.
                    return new Result<float>(alarm1HighCopy);
                }
                return Result<float>.Empty;
            }

            return new Result<float>((float)Math.Round(alarm2High, Definitions.SensorTypeMappings[(int)sensorType].Resolution));
        }

        /// <summary>
        /// High value of alarm2 is needed online
        /// </summary>
        /// <param name="alarm2High">Current high value of alarm2</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm2Type">Current alarm2 type value</param>
        /// <param name="alarm2TripRaw">Current alarm2 trip raw value</param>
        /// <param name="alarm2ResetRaw">Current alarm2 reset raw value</param>
        /// <param name="calData">Current processValue calibration data value</param>
        /// <param name="alarm2SameAsAlarm1">Current alarm2SameAsAlarm1 value</param>
        /// <param name="alarm1HighCopy">High value of alarm1 copy value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm2HighValueOnline_New(float alarm2High, SignalTypes sensorType, AlarmTypes alarm2Type,
            uint alarm2TripRaw, uint alarm2ResetRaw, uint calData, bool alarm2SameAsAlarm1, float alarm1HighCopy, IChangeInfo changeInfo)
        {
            // The register path mirrors Alarm1 but keys on Alarm2's own registers and type.
            // Changes that do not come from the registers go to the offline method, which also
            // handles copying from Alarm1.
            if ((changeInfo.OriginalSourceOfChange != "SensorType") && (changeInfo.OriginalSourceOfChange != "Alarm2Type") &&
                ((changeInfo.OriginalSourceOfChange == "Alarm2TripRaw") ||
                (changeInfo.OriginalSourceOfChange == "Alarm2ResetRaw") ||
                (changeInfo.DirectSourceOfChange == "CalData")))
            {
                if (alarm2Type == AlarmTypes.Window)
                {
                    // This is the unsigned mirror of trip around reset, as for Alarm1. Trip 1200
                    // and reset 1000 give a high of 1400.
                    var hysteresisRaw = alarm2TripRaw - alarm2ResetRaw;
                    var alarm2HighRaw = alarm2TripRaw + hysteresisRaw;
                    return new Result<float>((float)Math.Round(SensorDataConversionFactory.GetSensorTypeDataConversion(sensorType).ScaleFromRawValue(alarm2HighRaw, sensorType, calData), Definitions.SensorTypeMappings[(int)sensorType].Resolution));
                }
                return Result<float>.Empty;
            }

            // This falls through to the offline logic, so the "same as Alarm1" copy also applies
            // while online.
            return UpdateAlarm2HighValueOffline_New(alarm2High, sensorType, alarm2Type, alarm2SameAsAlarm1, alarm1HighCopy, changeInfo);
        }

        //Alarm2Hysteresis
        /// <summary>
        /// Hysteresis value of alarm2 is needed offline
        /// </summary>
        /// <param name="alarm2Hysteresis">Current hysteresis value of alarm2</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm2Type">Current alarm2 type value</param>
        /// <param name="alarm2SameAsAlarm1">Current alarm2SameAsAlarm1 value</param>
        /// <param name="alarm1HysteresisCopy">Hysteresis value of alarm1 copy value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm2HysteresisValueOffline_new(float alarm2Hysteresis, SignalTypes sensorType, AlarmTypes alarm2Type,
            bool alarm2SameAsAlarm1, float alarm1HysteresisCopy, IChangeInfo changeInfo)
        {
            // The hysteresis is copied from Alarm1 only on a toggle of the flag or a change of
            // Alarm1Hysteresis. Any other trigger just rounds Alarm2's own value.
            if ((changeInfo.OriginalSourceOfChange == "Alarm2SameAsAlarm1") ||
                (changeInfo.OriginalSourceOfChange == "Alarm1Hysteresis"))
            {
                if (alarm2SameAsAlarm1)
                {
                    return new Result<float>(alarm1HysteresisCopy);
                }
                return Result<float>.Empty;
            }

            return new Result<float>((float)Math.Round(alarm2Hysteresis, Definitions.SensorTypeMappings[(int)sensorType].Resolution));
        }

        /// <summary>
        /// Hysteresis value of alarm2 is needed online
        /// </summary>
        /// <param name="alarm2Hysteresis">Current hysteresis value of alarm2</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm2Type">Current alarm2 type value</param>
        /// <param name="alarm2TripRaw">Current alarm2 trip raw value</param>
        /// <param name="alarm2ResetRaw">Current alarm2 reset raw value</param>
        /// <param name="calData">Current processValue calibration data value</param>
        /// <param name="alarm2SameAsAlarm1">Current alarm2SameAsAlarm1 value</param>
        /// <param name="alarm1HysteresisCopy">Hysteresis value of alarm1 copy value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm2HysteresisValueOnline_new(float alarm2Hysteresis, SignalTypes sensorType, AlarmTypes alarm2Type,
            uint alarm2TripRaw, uint alarm2ResetRaw, uint calData, bool alarm2SameAsAlarm1, float alarm1HysteresisCopy, IChangeInfo changeInfo)
        {
            // Only Alarm2's raw register changes or a calibration change cause a recomputation.
            // Type or sensor changes skip it.
            if ((changeInfo.OriginalSourceOfChange != "SensorType") && (changeInfo.OriginalSourceOfChange != "Alarm2Type") &&
                ((changeInfo.OriginalSourceOfChange == "Alarm2TripRaw") ||
                (changeInfo.OriginalSourceOfChange == "Alarm2ResetRaw") ||
                (changeInfo.DirectSourceOfChange == "CalData")))
            {
                if (alarm2Type != AlarmTypes.Window)
                {
                    // Both registers are scaled before the difference is taken, so the hysteresis
                    // is in engineering units.
                    var fValueTrip = SensorDataConversionFactory.GetSensorTypeDataConversion(sensorType).ScaleFromRawValue(alarm2TripRaw, sensorType, calData);
                    var fValueReset = SensorDataConversionFactory.GetSensorTypeDataConversion(sensorType).ScaleFromRawValue(alarm2ResetRaw, sensorType, calData);
                    float a2Hysteresis = 0;

                    // The absolute difference keeps the hysteresis non-negative regardless of
                    // which register is larger.
                    if (fValueTrip > fValueReset)
                    {
                        a2Hysteresis = fValueTrip - fValueReset;
                    }
                    else
                    {
                        a2Hysteresis = fValueReset - fValueTrip;
                    }

                    return new Result<float>((float)Math.Round(a2Hysteresis, Definitions.SensorTypeMappings[(int)sensorType].Resolution));
                }
                return Result<float>.Empty;
            }

            return UpdateAlarm2HysteresisValueOffline_new(alarm2Hysteresis, sensorType, alarm2Type, alarm2SameAsAlarm1, alarm1HysteresisCopy, changeInfo);
        }

        //Alarm2Low
        /// <summary>
        /// Low value of alarm2 is needed offline
        /// </summary>
        /// <param name="alarm2Low">Current low value of alarm2</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm2Type">Current alarm2 type value</param>
        /// <param name="alarm2SameAsAlarm1">Current alarm2SameAsAlarm1 value</param>
        /// <param name="alarm1LowCopy">Low value of alarm1 copy value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm2LowValueOffline_New(float alarm2Low, SignalTypes sensorType, AlarmTypes alarm2Type,
            bool alarm2SameAsAlarm1, float alarm1LowCopy, IChangeInfo changeInfo)
        {
            // Alarm1's low value is copied when the flag is toggled or when Alarm1Low changed.
            // Otherwise Alarm2's own low value is rounded.
            if ((changeInfo.OriginalSourceOfChange == "Alarm2SameAsAlarm1") ||
                (changeInfo.OriginalSourceOfChange == "Alarm1Low"))
            {
                if (alarm2SameAsAlarm1)
                {
                    return new Result<float>(alarm1LowCopy);
                }
                return Result<float>.Empty;
            }

            return new Result<float>((float)Math.Round(alarm2Low, Definitions.SensorTypeMappings[(int)sensorType].Resolution));
        }

        /// <summary>
        /// Low value of alarm2 is needed online
        /// </summary>
        /// <param name="alarm2Low">Current low value of alarm2</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm2Type">Current alarm2 type value</param>
        /// <param name="alarm2ResetRaw">Current alarm2 reset raw value</param>
        /// <param name="calData">Current processValue calibration data value</param>
        /// <param name="alarm2SameAsAlarm1">Current alarm2SameAsAlarm1 value</param>
        /// <param name="alarm1LowCopy">Low value of alarm1 copy value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm2LowValueOnline_New(float alarm2Low, SignalTypes sensorType, AlarmTypes alarm2Type,
            uint alarm2ResetRaw, uint calData, bool alarm2SameAsAlarm1, float alarm1LowCopy, IChangeInfo changeInfo)
        {
            // The low value depends only on Alarm2's reset register and the calibration data.
            if ((changeInfo.OriginalSourceOfChange != "SensorType") && (changeInfo.OriginalSourceOfChange != "Alarm2Type") &&
                ((changeInfo.OriginalSourceOfChange == "Alarm2ResetRaw") ||
                (changeInfo.DirectSourceOfChange == "CalData")))
            {
                // The reset register is the low limit only for the OutOfRange type. Other types
                // give an empty result.
                if (alarm2Type == AlarmTypes.Window)
                {
                    return new Result<float>(SensorDataConversionFactory.GetSensorTypeDataConversion(sensorType).ScaleFromRawValue(alarm2ResetRaw, sensorType, calData));
                }
                return Result<float>.Empty;
            }

            return UpdateAlarm2LowValueOffline_New(alarm2Low, sensorType, alarm2Type, alarm2SameAsAlarm1, alarm1LowCopy, changeInfo);
        }

        //Alarm2Trip
        /// <summary>
        /// Trip value of alarm2 is needed offline
        /// </summary>
        /// <param name="alarm2Trip">Current trip value of alarm2</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm1Type">Current alarm2 type value</param>
        /// <param name="alarm2SameAsAlarm1">Current alarm2SameAsAlarm1 value</param>
        /// <param name="alarm1TripCopy">Trip value of alarm1 copy value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm2TripValueOffline_New(float alarm2Trip, SignalTypes sensorType, AlarmTypes alarm1Type,
            bool alarm2SameAsAlarm1, float alarm1TripCopy, IChangeInfo changeInfo)
        {
            // The alarm type parameter here is named alarm1Type, but the online caller passes
            // Alarm2's type. It is not read in this method.
            if ((changeInfo.OriginalSourceOfChange == "Alarm2SameAsAlarm1") ||
                (changeInfo.OriginalSourceOfChange == "Alarm1Trip"))
            {
                if (alarm2SameAsAlarm1)
                {
                    return new Result<float>(alarm1TripCopy);
                }
                return Result<float>.Empty;
            }

            return new Result<float>((float)Math.Round(alarm2Trip, Definitions.SensorTypeMappings[(int)sensorType].Resolution));
        }

        /// <summary>
        /// Trip value of alarm2 is needed online
        /// </summary>
        /// <param name="alarm2Trip">Current trip value of alarm2</param>
        /// <param name="sensorType">Current sensorType value</param>
        /// <param name="alarm2Type">Current alarm2 type value</param>
        /// <param name="alarm2TripRaw">Current alarm2 trip raw value</param>
        /// <param name="calData">Current processValue calibration data value</param>
        /// <param name="alarm2SameAsAlarm1">Current alarm2SameAsAlarm1 value</param>
        /// <param name="alarm1TripCopy">Trip value of alarm1 copy value</param>
        /// <param name="changeInfo">Information about the source of the change</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarm2TripValueOnline_New(float alarm2Trip, SignalTypes sensorType, AlarmTypes alarm2Type,
            uint alarm2TripRaw, uint calData, bool alarm2SameAsAlarm1, float alarm1TripCopy, IChangeInfo changeInfo)
        {
            // The trip value depends only on Alarm2's trip register and the calibration data.
            if ((changeInfo.OriginalSourceOfChange != "SensorType") && (changeInfo.OriginalSourceOfChange != "Alarm2Type") &&
                ((changeInfo.OriginalSourceOfChange == "Alarm2TripRaw") ||
                (changeInfo.DirectSourceOfChange == "CalData")))
            {
                // Trip is shown only for non-OutOfRange types, which matches
                // UpdateAlarmTripVisible.
                if (alarm2Type != AlarmTypes.Window)
                {
                    return new Result<float>(SensorDataConversionFactory.GetSensorTypeDataConversion(sensorType).ScaleFromRawValue(alarm2TripRaw, sensorType, calData));
                }
                return Result<float>.Empty;
            }

            return UpdateAlarm2TripValueOffline_New(alarm2Trip, sensorType, alarm2Type, alarm2SameAsAlarm1, alarm1TripCopy, changeInfo);
        }
        #endregion

        #region Alarm part: Visiblility
        /// <summary>
        /// Update visiblity of Alarm2
        /// </summary>
        /// <param name="copyAlarm1Settings">Indicating if button is checked or not</param>
        /// <returns>Result containing updated value</returns>
        public static Result<bool> UpdateAlarm2Visible(bool copyAlarm1Settings)
        {
            // Alarm2's own fields are hidden while it copies Alarm1's settings.
            return new Result<bool>(!copyAlarm1Settings);
        }

        /// <summary>
        /// Update visiblity of Alarm1High and Alarm1Low
        /// </summary>
        /// <param name="alarmType">Indicating the alarmType</param>
        /// <returns>Result containing updated value</returns>
        public static Result<bool> UpdateAlarmHighLowVisible(AlarmTypes alarmType)
        {
            // High and low are shown only for OutOfRange, the reverse of trip visibility. Each
            // type therefore shows exactly one of the two field sets.
            return new Result<bool>(alarmType == AlarmTypes.Window);
        }

        /// <summary>
        /// Update maximum value of Alarm1High and Alarm2High
        /// </summary>
        /// <param name="sensorType">Indicating the sensorType</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarmHighMaximumValue(SignalTypes sensorType)
        {
            // The high limits are the sensor's full measuring range, the same as for trip and low.
            return new Result<float>((float)Definitions.SensorTypeMappings[(int)sensorType].MaxValue);
        }

        /// <summary>
        /// Update minimum value of Alarm1High and Alarm2High
        /// </summary>
        /// <param name="sensorType">Indicating the sensorType</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarmHighMinimumValue(SignalTypes sensorType)
        {
            return new Result<float>((float)Definitions.SensorTypeMappings[(int)sensorType].MinValue);
        }

        /// <summary>
        /// Update hysteresis maximum value of Alarm1 and Alarm2
        /// </summary>
        /// <param name="sensorType">Indicating the sensorType</param>
        /// <param name="alarmType">Indicating the type of alarm</param>
        /// <param name="alarmTrip">Indicating the alarm trip value</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarmHysteresisMaximumValue(SignalTypes sensorType, AlarmTypes alarmType, float alarmTrip)
        {
            // The maximum depends only on the sensor type. The alarm type and trip arguments are
            // not read.
            return new Result<float>((float)Definitions.SensorTypeMappings[(int)sensorType].HysteresisMaxValue);
        }

        /// <summary>
        /// Update hysteresis minimum value of Alarm1 and Alarm2
        /// </summary>
        /// <param name="sensorType">Indicating the sensorType</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarmHysteresisMinimumValue(SignalTypes sensorType)
        {
            return new Result<float>((float)Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue);
        }

        /// <summary>
        /// Update visiblity of Alarm1Hysteresis and Alarm2Hysteresis
        /// </summary>
        /// <param name="alarmType">Indicating the alarmType</param>
        /// <param name="alarmResetType">Indicating the alarmResetType</param>
        /// <returns>Result containing updated value</returns>
        public static Result<bool> UpdateAlarmHysteresisVisible(AlarmTypes alarmType, AlarmResetTypes alarmResetType)
        {
            // Hysteresis is shown only when both conditions hold. An OutOfRange alarm, or any
            // reset type other than Automatic, hides it.
            return new Result<bool>(alarmType != AlarmTypes.Window && alarmResetType == AlarmResetTypes.AutoReset);
        }

        /// <summary>
        /// Update maximum value of Alarm1Low and Alarm2Low
        /// </summary>
        /// <param name="sensorType">Indicating the sensorType</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarmLowMaximumValue(SignalTypes sensorType)
        {
            return new Result<float>((float)Definitions.SensorTypeMappings[(int)sensorType].MaxValue);
        }

        /// <summary>
        /// Update minimum value of Alarm1Low and Alarm2Low
        /// </summary>
        /// <param name="sensorType">Indicating the sensorType</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarmLowMinimumValue(SignalTypes sensorType)
        {
            return new Result<float>((float)Definitions.SensorTypeMappings[(int)sensorType].MinValue);
        }

        /// <summary>
        /// Update visiblity of Alarm1ResetDelay and Alarm2ResetDelay
        /// </summary>
        /// <param name="alarmResetType">Indicating the alarmResetType</param>
        /// <returns>Result containing updated value</returns>
        public static Result<bool> UpdateAlarmResetDelayVisible(AlarmResetTypes alarmResetType)
        {
            // A reset delay is meaningful only for automatic reset, so it is shown under the same
            // reset condition as hysteresis.
            return new Result<bool>(alarmResetType == AlarmResetTypes.AutoReset);
        }

        /// <summary>
        /// Update maximum value of Alarm1Trip and Alarm2Trip
        /// </summary>
        /// <param name="sensorType">Indicating the sensorType</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarmTripMaximumValue(SignalTypes sensorType)
        {
            return new Result<float>((float)(Definitions.SensorTypeMappings[(int)sensorType].MaxValue));
        }

        /// <summary>
        /// Update minimum value of Alarm1Trip and Alarm2Trip
        /// </summary>
        /// <param name="sensorType">Indicating the sensorType</param>
        /// <returns>Result containing updated value</returns>
        public static Result<float> UpdateAlarmTripMinimumValue(SignalTypes sensorType)
        {
            return new Result<float>((float)(Definitions.SensorTypeMappings[(int)sensorType].MinValue));
        }

        /// <summary>
        /// Update visiblity of Alarm1Trip and Alarm2Trip
        /// </summary>
        /// <param name="alarmType">Indicating the alarmType</param>
        /// <returns>Result containing updated value</returns>
        public static Result<bool> UpdateAlarmTripVisible(AlarmTypes alarmType)
        {
            // Trip is hidden for OutOfRange, where the high and low fields take its place.
            return new Result<bool>(alarmType != AlarmTypes.Window);
        }

        #endregion
    }
}
