namespace Telsarel.Dtm.TorteVo.BusinessLogic.Model
{
    using SydaRio.DtmManager.Globalization;
    using Telsarel.Dtm.Common.BusinessLogic;
    using Telsarel.Dtm.Common.BusinessLogic.Model;
    using Telsarel.Dtm.TorteVo.Shared;
    using Telsarel.Dtm.TorteVo.Shared.Definitions;
    using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

    /// <summary>
    /// Implementation of <see cref="IDependencyImplementationCore"/>.
    /// </summary>
    internal class DependencyImplementationCore : IDependencyImplementationCore
    {
        /// <summary>
        /// Update_Alarm1High_DisplayFormat handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<string> Update_Alarm1High_DisplayFormat(SignalTypes sensorType)
        {
            return UpdateDisplayFormatAccordingToSensorType(sensorType);
        }

        /// <summary>
        /// Update_Alarm1High_MaximumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm1High_MaximumValue(SignalTypes sensorType)
        {
            return AlarmDependencies.UpdateAlarmHighMaximumValue(sensorType);
        }

        /// <summary>
        /// Update_Alarm1High_MinimumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm1High_MinimumValue(SignalTypes sensorType)
        {
            return AlarmDependencies.UpdateAlarmHighMinimumValue(sensorType);
        }

        /// <summary>
        /// Update_Alarm1High_Unit handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<ResourceToken> Update_Alarm1High_Unit(SignalTypes sensorType)
        {
            return UpdateUnit(sensorType);
        }

        /// <summary>
        /// Update_Alarm1High_Value_Offline handler
        /// </summary>
        /// <param name="alarm1High">Alarm high value of Alarm 1 output</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm1Type">Type of Alarm 1 output</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Altered Alarm high value of Alarm 1 output</returns>
        public Result<float> Update_Alarm1High_Value_Offline(float alarm1High, SignalTypes sensorType, AlarmTypes alarm1Type, IChangeInfo changeInfo)
        {
            return AlarmDependencies.UpdateAlarm1HighValueOffline_New(alarm1High, sensorType, alarm1Type, changeInfo);
        }

        /// <summary>
        /// Update_Alarm1High_Value_Online handler
        /// </summary>
        /// <param name="alarm1High">Alarm high value of Alarm 1 output</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm1Type"><see cref="AlarmTypes"/> of Alarm 1 output</param>
        /// <param name="alarm1TripRaw">Raw value of Alarm 1 trip</param>
        /// <param name="alarm1ResetRaw">Raw value of Alarm 1 reset</param>
        /// <param name="calData">The selected calibrated value</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Adapted Alarm high value of Alarm 1 output</returns>
        public Result<float> Update_Alarm1High_Value_Online(float alarm1High, SignalTypes sensorType, AlarmTypes alarm1Type, uint alarm1TripRaw, uint alarm1ResetRaw, uint calData, IChangeInfo changeInfo)
        {
            return AlarmDependencies.UpdateAlarm1HighValueOnline_New(alarm1High, sensorType, alarm1Type, alarm1TripRaw, alarm1ResetRaw, calData, changeInfo);
        }

        /// <summary>
        /// Update_Alarm1High_Visible handler
        /// </summary>
        /// <param name="alarm1Type">Type of Alarm 1 output</param>
        /// <returns>The visibility of the parameter</returns>
        public Result<bool> Update_Alarm1High_Visible(AlarmTypes alarm1Type)
        {
            return AlarmDependencies.UpdateAlarmHighLowVisible(alarm1Type);
        }

        /// <summary>
        /// Update_Alarm1Hysteresis_DisplayFormat handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<string> Update_Alarm1Hysteresis_DisplayFormat(SignalTypes sensorType)
        {
            return UpdateDisplayFormatAccordingToSensorType(sensorType);
        }

        /// <summary>
        /// Update_Alarm1Hysteresis_MaximumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <param name="alarm1Type">Type of Alarm 1 output</param>
        /// <param name="alarm1Trip">Trip value of Alarm 1 output</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm1Hysteresis_MaximumValue(SignalTypes sensorType, AlarmTypes alarm1Type, float alarm1Trip)
        {
            return AlarmDependencies.UpdateAlarmHysteresisMaximumValue(sensorType, alarm1Type, alarm1Trip);
        }

        /// <summary>
        /// Update_Alarm1Hysteresis_MinimumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm1Hysteresis_MinimumValue(SignalTypes sensorType)
        {
            return AlarmDependencies.UpdateAlarmHysteresisMinimumValue(sensorType);
        }

        /// <summary>
        /// Update_Alarm1Hysteresis_Unit handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<ResourceToken> Update_Alarm1Hysteresis_Unit(SignalTypes sensorType)
        {
            return UpdateUnit(sensorType);
        }

        /// <summary>
        /// Update_Alarm1Hysteresis_Value_Offline handler
        /// </summary>
        /// <param name="alarm1Hysteresis">Hysteresis value of Alarm 1 output in Sensor units</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm1Type">Type of Alarm 1 output</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Adapted Hysteresis value of Alarm 1 output</returns>
        public Result<float> Update_Alarm1Hysteresis_Value_Offline(float alarm1Hysteresis, SignalTypes sensorType, AlarmTypes alarm1Type, IChangeInfo changeInfo)
        {
            return AlarmDependencies.UpdateAlarm1HysteresisValueOffline_new(alarm1Hysteresis, sensorType, alarm1Type, changeInfo);
        }

        /// <summary>
        /// Update_Alarm1Hysteresis_Value_Online handler
        /// </summary>
        /// <param name="alarm1Hysteresis">Hysteresis value of Alarm 1 output in Sensor units</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm1Type"><see cref="AlarmTypes"/> of Alarm 1 output</param>
        /// <param name="alarm1TripRaw">Raw trip value of Alarm 1 output</param>
        /// <param name="alarm1ResetRaw">Raw reset value of Alarm 1 output</param>
        /// <param name="calData">calibration data alternative</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Adapted Hysteresis value of Alarm 1 output</returns>
        public Result<float> Update_Alarm1Hysteresis_Value_Online(float alarm1Hysteresis, SignalTypes sensorType, AlarmTypes alarm1Type, uint alarm1TripRaw, uint alarm1ResetRaw, uint calData, IChangeInfo changeInfo)
        {
            return AlarmDependencies.UpdateAlarm1HysteresisValueOnline_new(alarm1Hysteresis, sensorType, alarm1Type, alarm1TripRaw, alarm1ResetRaw, calData, changeInfo);
        }

        /// <summary>
        /// Update_Alarm1Hysteresis_Visible handler
        /// </summary>
        /// <param name="alarm1Type">Type of Alarm 1 output</param>
        /// <param name="alarm1ResetType">Reset type of Alarm 1 output</param>
        /// <returns>The visibility of the parameter</returns>
        public Result<bool> Update_Alarm1Hysteresis_Visible(AlarmTypes alarm1Type, AlarmResetTypes alarm1ResetType)
        {
            return AlarmDependencies.UpdateAlarmHysteresisVisible(alarm1Type, alarm1ResetType);
        }

        /// <summary>
        /// Update_Alarm1Low_DisplayFormat handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<string> Update_Alarm1Low_DisplayFormat(SignalTypes sensorType)
        {
            return UpdateDisplayFormatAccordingToSensorType(sensorType);
        }

        /// <summary>
        /// Update_Alarm1Low_MaximumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm1Low_MaximumValue(SignalTypes sensorType)
        {
            return AlarmDependencies.UpdateAlarmLowMaximumValue(sensorType);
        }

        /// <summary>
        /// Update_Alarm1Low_MinimumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm1Low_MinimumValue(SignalTypes sensorType)
        {
            return AlarmDependencies.UpdateAlarmLowMinimumValue(sensorType);
        }

        /// <summary>
        /// Update_Alarm1Low_Unit handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<ResourceToken> Update_Alarm1Low_Unit(SignalTypes sensorType)
        {
            return UpdateUnit(sensorType);
        }

        /// <summary>
        /// Update_Alarm1Low_Value_Offline handler
        /// </summary>
        /// <param name="alarm1Low">Alarm low value of Alarm 1 output</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm1Type">Type of Alarm 1 output</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>altered Alarm low value of Alarm 1 output</returns>
        public Result<float> Update_Alarm1Low_Value_Offline(float alarm1Low, SignalTypes sensorType, AlarmTypes alarm1Type, IChangeInfo changeInfo)
        {
            return AlarmDependencies.UpdateAlarm1LowValueOffline_New(alarm1Low, sensorType, alarm1Type, changeInfo);
        }

        /// <summary>
        /// Update_Alarm1Low_Value_Online handler
        /// </summary>
        /// <param name="alarm1Low">Alarm low value of Alarm 1 output</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm1Type"><see cref="AlarmTypes"/> of Alarm 1 output</param>
        /// <param name="alarm1ResetRaw">Raw value of Alarm 1 reset</param>
        /// <param name="calData">The selected calibrated value</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Adapted Alarm low value of Alarm 1 output</returns>
        public Result<float> Update_Alarm1Low_Value_Online(float alarm1Low, SignalTypes sensorType, AlarmTypes alarm1Type, uint alarm1ResetRaw, uint calData, IChangeInfo changeInfo)
        {
            return AlarmDependencies.UpdateAlarm1LowValueOnline_New(alarm1Low, sensorType, alarm1Type, alarm1ResetRaw, calData, changeInfo);
        }

        /// <summary>
        /// Update_Alarm1Low_Visible handler
        /// </summary>
        /// <param name="alarm1Type">Type of Alarm 1 output</param>
        /// <returns>The visibility of the parameter</returns>
        public Result<bool> Update_Alarm1Low_Visible(AlarmTypes alarm1Type)
        {
            return AlarmDependencies.UpdateAlarmHighLowVisible(alarm1Type);
        }

        /// <summary>
        /// Update_Alarm1ResetDelay_Visible handler
        /// </summary>
        /// <param name="alarm1ResetType">Alarm 1 Reset type</param>
        /// <returns>The visibility of the parameter</returns>
        public Result<bool> Update_Alarm1ResetDelay_Visible(AlarmResetTypes alarm1ResetType)
        {
            return AlarmDependencies.UpdateAlarmResetDelayVisible(alarm1ResetType);
        }

        /// <summary>
        /// Update_Alarm1Trip_DisplayFormat handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<string> Update_Alarm1Trip_DisplayFormat(SignalTypes sensorType)
        {
            return UpdateDisplayFormatAccordingToSensorType(sensorType);
        }

        /// <summary>
        /// Update_Alarm1Trip_MaximumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm1Trip_MaximumValue(SignalTypes sensorType)
        {
            return AlarmDependencies.UpdateAlarmTripMaximumValue(sensorType);
        }

        /// <summary>
        /// Update_Alarm1Trip_MinimumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm1Trip_MinimumValue(SignalTypes sensorType)
        {
            return AlarmDependencies.UpdateAlarmTripMinimumValue(sensorType);
        }

        /// <summary>
        /// Update_Alarm1Trip_Unit handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<ResourceToken> Update_Alarm1Trip_Unit(SignalTypes sensorType)
        {
            return UpdateUnit(sensorType);
        }

        /// <summary>
        /// Update_Alarm1Trip_Value_Offline handler
        /// </summary>
        /// <param name="alarm1Trip">Trip value of Alarm 1 output</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm1Type">Type of Alarm 1 output</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm1Trip_Value_Offline(float alarm1Trip, SignalTypes sensorType, AlarmTypes alarm1Type, IChangeInfo changeInfo)
        {
            return AlarmDependencies.UpdateAlarm1TripValueOffline_New(alarm1Trip, sensorType, alarm1Type, changeInfo);
        }

        /// <summary>
        /// Update_Alarm1Trip_Value_Online handler
        /// </summary>
        /// <param name="alarm1Trip">Trip value of Alarm 1 output</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm1Type">Type of Alarm 1 output</param>
        /// <param name="alarm1TripRaw">Raw trip value of Alarm 1 output</param>
        /// <param name="calData">calibration data alternative</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Adapted Trip value of Alarm 1 output</returns>
        public Result<float> Update_Alarm1Trip_Value_Online(float alarm1Trip, SignalTypes sensorType, AlarmTypes alarm1Type, uint alarm1TripRaw, uint calData, IChangeInfo changeInfo)
        {
            return AlarmDependencies.UpdateAlarm1TripValueOnline_New(alarm1Trip, sensorType, alarm1Type, alarm1TripRaw, calData, changeInfo);
        }

        /// <summary>
        /// Update_Alarm1Trip_Visible handler
        /// </summary>
        /// <param name="alarm1Type">Type of Alarm 1 output</param>
        /// <returns>The visibility of the parameter</returns>
        public Result<bool> Update_Alarm1Trip_Visible(AlarmTypes alarm1Type)
        {
            return AlarmDependencies.UpdateAlarmTripVisible(alarm1Type);
        }

        /// <summary>
        /// Update_Alarm2High_DisplayFormat handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<string> Update_Alarm2High_DisplayFormat(SignalTypes sensorType)
        {
            return UpdateDisplayFormatAccordingToSensorType(sensorType);
        }

        /// <summary>
        /// Update_Alarm2High_MaximumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm2High_MaximumValue(SignalTypes sensorType)
        {
            return AlarmDependencies.UpdateAlarmHighMaximumValue(sensorType);
        }

        /// <summary>
        /// Update_Alarm2High_MinimumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm2High_MinimumValue(SignalTypes sensorType)
        {
            return AlarmDependencies.UpdateAlarmHighMinimumValue(sensorType);
        }

        /// <summary>
        /// Update_Alarm2High_Unit handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<ResourceToken> Update_Alarm2High_Unit(SignalTypes sensorType)
        {
            return UpdateUnit(sensorType);
        }

        /// <summary>
        /// Update_Alarm2High_Value_Offline handler
        /// </summary>
        /// <param name="alarm2High">Alarm high value of Alarm 2 output</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm2Type"><see cref="AlarmTypes"/> of Alarm 2 output</param>
        /// <param name="alarm2SameAsAlarm1">Flag if Alarm 2 should equal Alarm 1</param>
        /// <param name="alarm1HighCopy">Copy of Alarm high value of Alarm 1 output</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Adapted Alarm high value of Alarm 2 output</returns>
        public Result<float> Update_Alarm2High_Value_Offline(float alarm2High, SignalTypes sensorType, AlarmTypes alarm2Type, bool alarm2SameAsAlarm1, float alarm1HighCopy, IChangeInfo changeInfo)
        {
            return AlarmDependencies.UpdateAlarm2HighValueOffline_New(alarm2High, sensorType, alarm2Type, alarm2SameAsAlarm1, alarm1HighCopy, changeInfo);
        }

        /// <summary>
        /// Update_Alarm2High_Value_Online handler
        /// </summary>
        /// <param name="alarm2High">Alarm high value of Alarm 2 output</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm2Type"><see cref="AlarmTypes"/> of Alarm 2 output</param>
        /// <param name="alarm2TripRaw">Raw value of Alarm 2 trip</param>
        /// <param name="alarm2ResetRaw">Raw value of Alarm 2 reset</param>
        /// <param name="calData">The selected calibrated value</param>
        /// <param name="alarm2SameAsAlarm1">Flag if Alarm 2 should equal Alarm 1</param>
        /// <param name="alarm1HighCopy">Copy of Alarm high value of Alarm 1 output</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Adapted value of Alarm high value of Alarm 2 output</returns>
        public Result<float> Update_Alarm2High_Value_Online(float alarm2High, SignalTypes sensorType, AlarmTypes alarm2Type, uint alarm2TripRaw, uint alarm2ResetRaw, uint calData, bool alarm2SameAsAlarm1, float alarm1HighCopy, IChangeInfo changeInfo)
        {
            return AlarmDependencies.UpdateAlarm2HighValueOnline_New(alarm2High, sensorType, alarm2Type, alarm2TripRaw, alarm2ResetRaw, calData, alarm2SameAsAlarm1, alarm1HighCopy, changeInfo);
        }

        /// <summary>
        /// Update_Alarm2High_Visible handler
        /// </summary>
        /// <param name="alarm2SameAsAlarm1">Flag, whether Alarm 2 is the same as Alarm1</param>
        /// <param name="alarm2Type"><see cref="AlarmTypes"/> of Alarm 2 output</param>
        /// <returns>Visibility result for the value</returns>
        public Result<bool> Update_Alarm2High_Visible(bool alarm2SameAsAlarm1, AlarmTypes alarm2Type)
        {
            // An Alarm 2 setting is shown only when Alarm 2 is not hidden by the link to Alarm 1.
            // Only then does its own alarm type decide the visibility; otherwise it is always
            // hidden.
            if (AlarmDependencies.UpdateAlarm2Visible(alarm2SameAsAlarm1).Value)
            {
                return AlarmDependencies.UpdateAlarmHighLowVisible(alarm2Type);
            }

            return false;
        }

        /// <summary>
        /// Update_Alarm2Hysteresis_DisplayFormat handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<string> Update_Alarm2Hysteresis_DisplayFormat(SignalTypes sensorType)
        {
            return UpdateDisplayFormatAccordingToSensorType(sensorType);
        }

        /// <summary>
        /// Update_Alarm2Hysteresis_MaximumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <param name="alarm2Type"><see cref="AlarmTypes"/> of Alarm 2 output</param>
        /// <param name="alarm2Trip">Trip value of Alarm 2 output</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm2Hysteresis_MaximumValue(SignalTypes sensorType, AlarmTypes alarm2Type, float alarm2Trip)
        {
            return AlarmDependencies.UpdateAlarmHysteresisMaximumValue(sensorType, alarm2Type, alarm2Trip);
        }

        /// <summary>
        /// Update_Alarm2Hysteresis_MinimumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm2Hysteresis_MinimumValue(SignalTypes sensorType)
        {
            return AlarmDependencies.UpdateAlarmHysteresisMinimumValue(sensorType);
        }

        /// <summary>
        /// Update_Alarm2Hysteresis_Unit handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<ResourceToken> Update_Alarm2Hysteresis_Unit(SignalTypes sensorType)
        {
            return UpdateUnit(sensorType);
        }

        /// <summary>
        /// Update_Alarm2Hysteresis_Value_Offline handler
        /// </summary>
        /// <param name="alarm2Hysteresis">Hysteresis value of Alarm 2 output in Sensor units</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm2Type"><see cref="AlarmTypes"/> of Alarm 2 output</param>
        /// <param name="alarm2SameAsAlarm1">Flag if Alarm 2 should equal Alarm 1</param>
        /// <param name="alarm1HysteresisCopy">Copy of Hysteresis value of Alarm 1 output in Sensor units</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Adapted Hysteresis value of Alarm 2 output</returns>
        public Result<float> Update_Alarm2Hysteresis_Value_Offline(float alarm2Hysteresis, SignalTypes sensorType, AlarmTypes alarm2Type, bool alarm2SameAsAlarm1, float alarm1HysteresisCopy, IChangeInfo changeInfo)
        {
            return AlarmDependencies.UpdateAlarm2HysteresisValueOffline_new(alarm2Hysteresis, sensorType, alarm2Type, alarm2SameAsAlarm1, alarm1HysteresisCopy, changeInfo);
        }

        /// <summary>
        /// Update_Alarm2Hysteresis_Value_Online handler
        /// </summary>
        /// <param name="alarm2Hysteresis">Hysteresis value of Alarm 2 output in Sensor units</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm2Type"><see cref="AlarmTypes"/> of Alarm 2 output</param>
        /// <param name="alarm2TripRaw">Raw trip value of Alarm 2 output</param>
        /// <param name="alarm2ResetRaw">Raw reset value of Alarm 2 output</param>
        /// <param name="calData">calibration data alternative</param>
        /// <param name="alarm2SameAsAlarm1">Flag if Alarm 2 should equal Alarm 1</param>
        /// <param name="alarm1HysteresisCopy">Copy of Hysteresis value of Alarm 1 output in Sensor units</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Adapted Hysteresis value of Alarm 2 output</returns>
        public Result<float> Update_Alarm2Hysteresis_Value_Online(float alarm2Hysteresis, SignalTypes sensorType, AlarmTypes alarm2Type, uint alarm2TripRaw, uint alarm2ResetRaw, uint calData, bool alarm2SameAsAlarm1, float alarm1HysteresisCopy, IChangeInfo changeInfo)
        {
            return AlarmDependencies.UpdateAlarm2HysteresisValueOnline_new(alarm2Hysteresis, sensorType, alarm2Type, alarm2TripRaw, alarm2ResetRaw, calData, alarm2SameAsAlarm1, alarm1HysteresisCopy, changeInfo);
        }

        /// <summary>
        /// Update_Alarm2Hysteresis_Visible handler
        /// </summary>
        /// <param name="alarm2SameAsAlarm1">Alarm2SameAsAlarm1 value</param>
        /// <param name="alarm2Type">Alarm 2 Type</param>
        /// <param name="alarm2ResetType">Alarm 2 Reset type</param>
        /// <returns>The visibility of the parameter</returns>
        public Result<bool> Update_Alarm2Hysteresis_Visible(bool alarm2SameAsAlarm1, AlarmTypes alarm2Type, AlarmResetTypes alarm2ResetType)
        {
            // Hysteresis is visible only when Alarm 2 is shown and its own type and reset type
            // call for hysteresis.
            if (AlarmDependencies.UpdateAlarm2Visible(alarm2SameAsAlarm1).Value)
            {
                return AlarmDependencies.UpdateAlarmHysteresisVisible(alarm2Type, alarm2ResetType);
            }

            return false;
        }

        /// <summary>
        /// Update_Alarm2Low_DisplayFormat handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<string> Update_Alarm2Low_DisplayFormat(SignalTypes sensorType)
        {
            return UpdateDisplayFormatAccordingToSensorType(sensorType);
        }

        /// <summary>
        /// Update_Alarm2Low_MaximumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm2Low_MaximumValue(SignalTypes sensorType)
        {
            return AlarmDependencies.UpdateAlarmLowMaximumValue(sensorType);
        }

        /// <summary>
        /// Update_Alarm2Low_MinimumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm2Low_MinimumValue(SignalTypes sensorType)
        {
            return AlarmDependencies.UpdateAlarmLowMinimumValue(sensorType);
        }

        /// <summary>
        /// Update_Alarm2Low_Unit handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<ResourceToken> Update_Alarm2Low_Unit(SignalTypes sensorType)
        {
            return UpdateUnit(sensorType);
        }

        /// <summary>
        /// Update_Alarm2Low_Value_Offline handler
        /// </summary>
        /// <param name="alarm2Low">Alarm low value of Alarm 2 output</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm2Type"><see cref="AlarmTypes"/> of Alarm 2 output</param>
        /// <param name="alarm2SameAsAlarm1">Flag if Alarm 2 should equal Alarm 1</param>
        /// <param name="alarm1Low">Copy of Alarm low value of Alarm 1 output</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Adapted Alarm low value of Alarm 2 output</returns>
        public Result<float> Update_Alarm2Low_Value_Offline(float alarm2Low, SignalTypes sensorType, AlarmTypes alarm2Type, bool alarm2SameAsAlarm1, float alarm1Low, IChangeInfo changeInfo)
        {
            return AlarmDependencies.UpdateAlarm2LowValueOffline_New(alarm2Low, sensorType, alarm2Type, alarm2SameAsAlarm1, alarm1Low, changeInfo);
        }

        /// <summary>
        /// Update_Alarm2Low_Value_Online handler
        /// </summary>
        /// <param name="alarm2Low">Alarm low value of Alarm 2 output</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm2Type"><see cref="AlarmTypes"/> of Alarm 2 output</param>
        /// <param name="alarm2ResetRaw">Raw value of Alarm 2 output</param>
        /// <param name="calData">The selected calibrated value</param>
        /// <param name="alarm2SameAsAlarm1">Flag if Alarm 2 should equal Alarm 1</param>
        /// <param name="alarm1LowCopy">Copy of Alarm low value of Alarm 1 output</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>adapted Alarm low value of Alarm 2 output</returns>
        public Result<float> Update_Alarm2Low_Value_Online(float alarm2Low, SignalTypes sensorType, AlarmTypes alarm2Type, uint alarm2ResetRaw, uint calData, bool alarm2SameAsAlarm1, float alarm1LowCopy, IChangeInfo changeInfo)
        {
            return AlarmDependencies.UpdateAlarm2LowValueOnline_New(alarm2Low, sensorType, alarm2Type, alarm2ResetRaw, calData, alarm2SameAsAlarm1, alarm1LowCopy, changeInfo);
        }

        /// <summary>
        /// Update_Alarm2Low_Visible handler
        /// </summary>
        /// <param name="alarm2SameAsAlarm1">Alarm2SameAsAlarm1 value</param>
        /// <param name="alarm2Type">Alarm 2 Type</param>
        /// <returns>The visibility of the parameter</returns>
        public Result<bool> Update_Alarm2Low_Visible(bool alarm2SameAsAlarm1, AlarmTypes alarm2Type)
        {
            // This follows the same rule as the Alarm 2 high value: the link to Alarm 1 is checked
            // first, then the Alarm 2 type.
            if (AlarmDependencies.UpdateAlarm2Visible(alarm2SameAsAlarm1).Value)
            {
                return AlarmDependencies.UpdateAlarmHighLowVisible(alarm2Type);
            }

            return false;
        }

        /// <summary>
        /// Update_Alarm2OutputType_Value handler
        /// </summary>
        /// <param name="alarm2SameAsAlarm1">Flag, whether Alarm 2 is the same as Alarm1</param>
        /// <param name="alarm1OutputType">Alarm 1 Output type</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Alarm2OutputType accordingly to Alarm 1</returns>
        public Result<AlarmOutputTypes> Update_Alarm2OutputType_Value(bool alarm2SameAsAlarm1, AlarmOutputTypes alarm1OutputType, IChangeInfo changeInfo)
        {
            // The output type follows Alarm 1 only while the alarms are linked; otherwise the
            // Alarm 2 output type is left unchanged.
            return UpdateAccordingToAlarm1(alarm2SameAsAlarm1, alarm1OutputType, changeInfo.OriginalSourceOfChange);
        }

        /// <summary>
        /// Update_Alarm2OutputType_Visible handler
        /// </summary>
        /// <param name="alarm2SameAsAlarm1">Criterion whether Alarm 2 is the same as alarm 1</param>
        /// <returns>Visibility result for the output value</returns>
        public Result<bool> Update_Alarm2OutputType_Visible(bool alarm2SameAsAlarm1)
        {
            return AlarmDependencies.UpdateAlarm2Visible(alarm2SameAsAlarm1);
        }

        /// <summary>
        /// Update_Alarm2ResetDelay_Value handler
        /// </summary>
        /// <param name="alarm2SameAsAlarm1">Flag, whether Alarm 2 is the same as Alarm1</param>
        /// <param name="alarm1ResetDelay">Alarm 1 reset delay</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Alarm2ResetDelay accordingly to Alarm 1</returns>
        public Result<byte> Update_Alarm2ResetDelay_Value(bool alarm2SameAsAlarm1, byte alarm1ResetDelay, IChangeInfo changeInfo)
        {
            // The reset delay follows Alarm 1 only while the alarms are linked.
            return UpdateAccordingToAlarm1(alarm2SameAsAlarm1, alarm1ResetDelay, changeInfo.OriginalSourceOfChange);
        }

        /// <summary>
        /// Update_Alarm2ResetDelay_Visible handler
        /// </summary>
        /// <param name="alarm2SameAsAlarm1">Alarm2SameAsAlarm1 value</param>
        /// <param name="alarm2ResetType">Alarm 2 Reset type</param>
        /// <returns>The visibility of the parameter</returns>
        public Result<bool> Update_Alarm2ResetDelay_Visible(bool alarm2SameAsAlarm1, AlarmResetTypes alarm2ResetType)
        {
            // The reset delay is visible only when Alarm 2 is shown and its own reset type uses a
            // delay.
            if (AlarmDependencies.UpdateAlarm2Visible(alarm2SameAsAlarm1).Value)
            {
                return AlarmDependencies.UpdateAlarmResetDelayVisible(alarm2ResetType);
            }

            return false;
        }

        /// <summary>
        /// Update_Alarm2ResetType_Value handler
        /// </summary>
        /// <param name="alarm2SameAsAlarm1">Flag, whether Alarm 2 is the same as Alarm1</param>
        /// <param name="alarm1ResetType">Alarm 1 Reset type</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Alarm2Reset Type accordingly to Alarm 1</returns>
        public Result<AlarmResetTypes> Update_Alarm2ResetType_Value(bool alarm2SameAsAlarm1, AlarmResetTypes alarm1ResetType, IChangeInfo changeInfo)
        {
            // The reset type follows Alarm 1 only while the alarms are linked.
            return UpdateAccordingToAlarm1(alarm2SameAsAlarm1, alarm1ResetType, changeInfo.OriginalSourceOfChange);
        }

        /// <summary>
        /// Update_Alarm2ResetType_Visible handler
        /// </summary>
        /// <param name="alarm2SameAsAlarm1">Alarm2SameAsAlarm1 value</param>
        /// <returns>The visibility of the parameter</returns>
        public Result<bool> Update_Alarm2ResetType_Visible(bool alarm2SameAsAlarm1)
        {
            return AlarmDependencies.UpdateAlarm2Visible(alarm2SameAsAlarm1);
        }

        /// <summary>
        /// Update_Alarm2SameAsAlarm1_Value handler
        /// </summary>
        /// <param name="alarm1Type">Type of Alarm 1 output</param>
        /// <param name="alarm2Type">Type of Alarm 2 output</param>
        /// <param name="alarm1ResetType">Reset type of Alarm 1 output</param>
        /// <param name="alarm2ResetType">Reset type of Alarm 2 output</param>
        /// <param name="alarm1OutputType">Alarm 1 Output Type</param>
        /// <param name="alarm2OutputType">Alarm 2 Output Type</param>
        /// <param name="alarm1TripDelay">Alarm 1 Trip delay</param>
        /// <param name="alarm2TripDelay">Alarm 2 Trip delay</param>
        /// <param name="alarm1ResetDelay">Alarm 1 Reset delay</param>
        /// <param name="alarm2ResetDelay">Alarm 2 Reset delay</param>
        /// <param name="alarm1Low">Alarm low value of Alarm 1 output</param>
        /// <param name="alarm2Low">Alarm low value of Alarm 2 output</param>
        /// <param name="alarm1High">Alarm high value of Alarm 1 output</param>
        /// <param name="alarm2High">Alarm high value of Alarm 2 output</param>
        /// <param name="alarm1Trip">Trip value of Alarm 1 output</param>
        /// <param name="alarm2Trip">Trip value of Alarm 2 output</param>
        /// <param name="alarm1Hysteresis">Hysteresis value of Alarm 1 output in Sensor units</param>
        /// <param name="alarm2Hysteresis">Hysteresis value of Alarm 2 output in Sensor units</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>The Alarm2SameAsAlarm1 value</returns>
        public Result<bool> Update_Alarm2SameAsAlarm1_Value(AlarmTypes alarm1Type, AlarmTypes alarm2Type, AlarmResetTypes alarm1ResetType, AlarmResetTypes alarm2ResetType, AlarmOutputTypes alarm1OutputType, AlarmOutputTypes alarm2OutputType, byte alarm1TripDelay, byte alarm2TripDelay, byte alarm1ResetDelay, byte alarm2ResetDelay, float alarm1Low, float alarm2Low, float alarm1High, float alarm2High, float alarm1Trip, float alarm2Trip, float alarm1Hysteresis, float alarm2Hysteresis, IChangeInfo changeInfo)
        {
            // Without this guard, toggling Alarm2SameAsAlarm1 would at once recompute the flag
            // from the current values. Switching it on while the two alarms still differ would
            // then flip it straight back to false. Returning Empty when the flag itself is the
            // source keeps the user's choice.
            if (changeInfo.OriginalSourceOfChange == "Alarm2SameAsAlarm1")
            {
                return Telsarel.Dtm.Common.BusinessLogic.Model.Result<bool>.Empty;
            }

            // The flag is derived as true only when every alarm setting matches: type, reset type,
            // output type, both delays, low, high, trip and hysteresis. One differing field is
            // enough to make it false. The float fields are compared with exact equality, so
            // values that differ by rounding count as different.
            return alarm1Type == alarm2Type
                && alarm1ResetType == alarm2ResetType
                && alarm1OutputType == alarm2OutputType
                && alarm1TripDelay == alarm2TripDelay
                && alarm1ResetDelay == alarm2ResetDelay
                && alarm1Low == alarm2Low
                && alarm1High == alarm2High
                && alarm1Trip == alarm2Trip
                && alarm1Hysteresis == alarm2Hysteresis;
        }

        /// <summary>
        /// Update_Alarm2TripDelay_Value handler
        /// </summary>
        /// <param name="alarm2SameAsAlarm1">Flag, whether Alarm 2 is the same as Alarm1</param>
        /// <param name="alarm1TripDelay">Alarm 1 trip delay</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Alarm2TripDelay accordingly to Alarm 1</returns>
        public Result<byte> Update_Alarm2TripDelay_Value(bool alarm2SameAsAlarm1, byte alarm1TripDelay, IChangeInfo changeInfo)
        {
            // The trip delay follows Alarm 1 only while the alarms are linked.
            return UpdateAccordingToAlarm1(alarm2SameAsAlarm1, alarm1TripDelay, changeInfo.OriginalSourceOfChange);
        }

        /// <summary>
        /// Update_Alarm2TripDelay_Visible handler
        /// </summary>
        /// <param name="alarm2SameAsAlarm1">Alarm2SameAsAlarm1 value</param>
        /// <returns>The visibility of the parameter</returns>
        public Result<bool> Update_Alarm2TripDelay_Visible(bool alarm2SameAsAlarm1)
        {
            return AlarmDependencies.UpdateAlarm2Visible(alarm2SameAsAlarm1);
        }

        /// <summary>
        /// Update_Alarm2Trip_DisplayFormat handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<string> Update_Alarm2Trip_DisplayFormat(SignalTypes sensorType)
        {
            return UpdateDisplayFormatAccordingToSensorType(sensorType);
        }

        /// <summary>
        /// Update_Alarm2Trip_MaximumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm2Trip_MaximumValue(SignalTypes sensorType)
        {
            return AlarmDependencies.UpdateAlarmTripMaximumValue(sensorType);
        }

        /// <summary>
        /// Update_Alarm2Trip_MinimumValue handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<float> Update_Alarm2Trip_MinimumValue(SignalTypes sensorType)
        {
            return AlarmDependencies.UpdateAlarmTripMinimumValue(sensorType);
        }

        /// <summary>
        /// Update_Alarm2Trip_Unit handler
        /// </summary>
        /// <param name="sensorType">Sensor type</param>
        /// <returns>The unchanged value</returns>
        public Result<ResourceToken> Update_Alarm2Trip_Unit(SignalTypes sensorType)
        {
            return UpdateUnit(sensorType);
        }

        /// <summary>
        /// Update_Alarm2Trip_Value_Offline handler
        /// </summary>
        /// <param name="alarm2Trip">Trip value of Alarm 2 output</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm1Type"><see cref="AlarmTypes"/> of Alarm 1 output</param>
        /// <param name="alarm2SameAsAlarm1">Flag if Alarm 2 should equal Alarm 1</param>
        /// <param name="alarm1TripCopy">Copy of Trip value of Alarm 1 output</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Adpated Trip value of Alarm 2 output</returns>
        public Result<float> Update_Alarm2Trip_Value_Offline(float alarm2Trip, SignalTypes sensorType, AlarmTypes alarm1Type, bool alarm2SameAsAlarm1, float alarm1TripCopy, IChangeInfo changeInfo)
        {
            // Unlike the other Alarm 2 value handlers, this one passes on the Alarm 1 type, not an
            // Alarm 2 type.
            return AlarmDependencies.UpdateAlarm2TripValueOffline_New(alarm2Trip, sensorType, alarm1Type, alarm2SameAsAlarm1, alarm1TripCopy, changeInfo);
        }

        /// <summary>
        /// Update_Alarm2Trip_Value_Online handler
        /// </summary>
        /// <param name="alarm2Trip">Trip value of Alarm 2 output</param>
        /// <param name="sensorType">Sensor Type</param>
        /// <param name="alarm1Type"><see cref="AlarmTypes"/> of Alarm 1 output</param>
        /// <param name="alarm2TripRaw">Raw value of Alarm 2 trip</param>
        /// <param name="calData">The selected calibrated value</param>
        /// <param name="alarm2SameAsAlarm1">Flag if Alarm 2 should equal Alarm 1</param>
        /// <param name="alarm1TripCopy">Copy of Trip value of Alarm 1 output</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Adapted value of Alarm trip value of Alarm 2 output</returns>
        public Result<float> Update_Alarm2Trip_Value_Online(float alarm2Trip, SignalTypes sensorType, AlarmTypes alarm1Type, uint alarm2TripRaw, uint calData, bool alarm2SameAsAlarm1, float alarm1TripCopy, IChangeInfo changeInfo)
        {
            // This also passes on the Alarm 1 type together with the raw Alarm 2 trip value.
            return AlarmDependencies.UpdateAlarm2TripValueOnline_New(alarm2Trip, sensorType, alarm1Type, alarm2TripRaw, calData, alarm2SameAsAlarm1, alarm1TripCopy, changeInfo);
        }

        /// <summary>
        /// Update_Alarm2Trip_Visible handler
        /// </summary>
        /// <param name="alarm2SameAsAlarm1">Flag, whether Alarm 2 is the same as Alarm1</param>
        /// <param name="alarm2Type"><see cref="AlarmTypes"/> of Alarm 2 output</param>
        /// <returns>Visibility result for the output value</returns>
        public Result<bool> Update_Alarm2Trip_Visible(bool alarm2SameAsAlarm1, AlarmTypes alarm2Type)
        {
            // The trip value is visible only when Alarm 2 is shown and its own type uses a trip
            // point.
            if (AlarmDependencies.UpdateAlarm2Visible(alarm2SameAsAlarm1).Value)
            {
                return AlarmDependencies.UpdateAlarmTripVisible(alarm2Type);
            }

            return false;
        }

        /// <summary>
        /// Update_Alarm2Type_Value handler
        /// </summary>
        /// <param name="alarm2SameAsAlarm1">Flag, whether Alarm 2 is the same as Alarm1</param>
        /// <param name="alarm1Type">Alarm 1 Type</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>Alarm2 Type accordingly to Alarm 1</returns>
        public Result<AlarmTypes> Update_Alarm2Type_Value(bool alarm2SameAsAlarm1, AlarmTypes alarm1Type, IChangeInfo changeInfo)
        {
            // The alarm type follows Alarm 1 only while the alarms are linked.
            return UpdateAccordingToAlarm1(alarm2SameAsAlarm1, alarm1Type, changeInfo.OriginalSourceOfChange);
        }

        /// <summary>
        /// Update_Alarm2Type_Visible handler
        /// </summary>
        /// <param name="alarm2SameAsAlarm1">Flag, whether Alarm 2 is the same as Alarm1</param>
        /// <returns>Visibility result for the output value</returns>
        public Result<bool> Update_Alarm2Type_Visible(bool alarm2SameAsAlarm1)
        {
            return AlarmDependencies.UpdateAlarm2Visible(alarm2SameAsAlarm1);
        }

        /// <summary>
        /// Update_BurnoutAction_Visible handler
        /// </summary>
        /// <param name="sensorType">Selected <see cref="SignalTypes"/></param>
        /// <returns>Visibility result for the output value</returns>
        public Result<bool> Update_BurnoutAction_Visible(SignalTypes sensorType)
        {
            // Burnout action is shown only for sensor types up to mV_30 and for the range from
            // PtRTD_2_wire to Ni_6180_3_wire. Both checks are ordinal comparisons, so they depend
            // on the order in which the SignalTypes members are declared. Inserting a new member
            // can move it into or out of these bands.
            return (sensorType <= SignalTypes.Voltage_150mV || (sensorType >= SignalTypes.RTD_PT100 && sensorType <= SignalTypes.RTD_Cu10)) ? true : false;
        }

        /// <summary>
        /// Update_CalData_Value handler
        /// </summary>
        /// <param name="calData300V">cal data for 300 V</param>
        /// <param name="calData5A">cal data for 5 A</param>
        /// <param name="calData25mA">cal data for 25 mA</param>
        /// <param name="calData12kOhm">cal data for 12 kOhm</param>
        /// <param name="calData1k5Ohm">cal data for 1,5 kOhm</param>
        /// <param name="calData750Ohm">cal data for 750 Ohm</param>
        /// <param name="calData30V">cal data for 30 V</param>
        /// <param name="calData600mV">cal data for 600 mV</param>
        /// <param name="calData150mV">cal data for 150 mV</param>
        /// <param name="maxPotValue">Maximum potentiometer value</param>
        /// <param name="sensorType">Selected <see cref="SignalTypes"/></param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>The calibration data of the selected sensor type</returns>
        public Result<uint> Update_CalData_Value(uint calData300V, uint calData5A, uint calData25mA, uint calData12kOhm, uint calData1k5Ohm, uint calData750Ohm, uint calData30V, uint calData600mV, uint calData150mV, float maxPotValue, SignalTypes sensorType, IChangeInfo changeInfo)
        {
            // The sensor type is cast to int and used as an index into SensorTypeMappings. That
            // table therefore has to stay in the same order as the SignalTypes enum. A value
            // outside the table throws before the switch is reached.
            switch (Telsarel.Dtm.TorteVo.Shared.Definitions.Definitions.SensorTypeMappings[(int)sensorType].CalibrationParameterId)
            {
                case "CalData300V":
                    return calData300V;
                case "CalData5A":
                    return calData5A;
                case "CalData25mA":
                    return calData25mA;
                case "CalData12kOhm":
                    return calData12kOhm;
                case "CalData1k5Ohm":
                    return calData1k5Ohm;
                case "CalData750Ohm":
                    return calData750Ohm;
                case "CalData30V":
                    return calData30V;
                case "CalData600mV":
                    return calData600mV;
                case "CalData150mV":
                    return calData150mV;
                // The potentiometer range is kept as a float and truncated toward zero to fit the
                // uint calibration slot, so a value of 1234.9 gives 1234.
                case "MaxPotValue":
                    return (uint)maxPotValue;
                // A CalibrationParameterId that none of the cases above name fails loudly instead
                // of returning data for the wrong range. A new mapping entry therefore needs a
                // matching case here and in Update_FactoryCalData_Value.
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Update_FactoryCalData_Value handler
        /// </summary>
        /// <param name="calData300V">calibration data for 300 V</param>
        /// <param name="calData5A">calibration data for 5 A</param>
        /// <param name="calData25mA">calibration data for 25 mA</param>
        /// <param name="calData12kOhm">calibration data for 12 kOhm</param>
        /// <param name="calData1k5Ohm">calibration data for 1,5 kOhm</param>
        /// <param name="calData750Ohm">calibration data for 750 Ohm</param>
        /// <param name="calData30V">calibration data for 30 V</param>
        /// <param name="calData600mV">calibration data for 600 mV</param>
        /// <param name="calData150mV">calibration data for 150 mV</param>
        /// <param name="maxPotValue">maximum potentiometer value</param>
        /// <param name="sensorType">Selected <see cref="SignalTypes"/></param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>The calibration data of the selected sensor type</returns>
        public Result<uint> Update_FactoryCalData_Value(uint calData300V, uint calData5A, uint calData25mA, uint calData12kOhm, uint calData1k5Ohm, uint calData750Ohm, uint calData30V, uint calData600mV, uint calData150mV, float maxPotValue, SignalTypes sensorType, IChangeInfo changeInfo)
        {
            // This uses the same selection rule as Update_CalData_Value, with the same indexing
            // and the same cases. Both switches have to be changed together, or live and factory
            // calibration will select different ranges for the same sensor type.
            switch (Telsarel.Dtm.TorteVo.Shared.Definitions.Definitions.SensorTypeMappings[(int)sensorType].CalibrationParameterId)
            {
                case "CalData300V":
                    return calData300V;
                case "CalData5A":
                    return calData5A;
                case "CalData25mA":
                    return calData25mA;
                case "CalData12kOhm":
                    return calData12kOhm;
                case "CalData1k5Ohm":
                    return calData1k5Ohm;
                case "CalData750Ohm":
                    return calData750Ohm;
                case "CalData30V":
                    return calData30V;
                case "CalData600mV":
                    return calData600mV;
                case "CalData150mV":
                    return calData150mV;
                // The value is truncated toward zero in the same way as for the live calibration
                // data.
                case "MaxPotValue":
                    return (uint)maxPotValue;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Update_Inhibit_Visible handler
        /// </summary>
        /// <param name="alarm1Type">Selected type of alarm one</param>
        /// <param name="alarm2Type">Selected <see cref="AlarmTypes"/> of alarm two</param>
        /// <returns>Visibility result for the inhibit value</returns>
        public Result<bool> Update_Inhibit_Visible(AlarmTypes alarm1Type, AlarmTypes alarm2Type)
        {
            // Inhibit is shown as soon as either alarm is set to Sensor_Inhibit.
            return alarm1Type == AlarmTypes.Sensor_Inhibit || alarm2Type == AlarmTypes.Sensor_Inhibit;
        }

        /// <summary>
        /// Update_InputValue_DisplayFormat handler
        /// </summary>
        /// <param name="sensorType">Selected <see cref="SignalTypes"/></param>
        /// <returns>The unchanged value</returns>
        public Result<string> Update_InputValue_DisplayFormat(SignalTypes sensorType)
        {
            return UpdateDisplayFormatAccordingToSensorType(sensorType);
        }

        /// <summary>
        /// Update_InputValue_Unit handler
        /// </summary>
        /// <param name="sensorType">Selected <see cref="SignalTypes"/></param>
        /// <returns>The unchanged value</returns>
        public Result<ResourceToken> Update_InputValue_Unit(SignalTypes sensorType)
        {
            return UpdateUnit(sensorType);
        }

        /// <summary>
        /// Update_InputValue_Value handler
        /// </summary>
        /// <param name="rawInputValue">Input value in Sensor unit</param>
        /// <param name="sensorType">Selected <see cref="SignalTypes"/></param>
        /// <param name="calData">Calibration data</param>
        /// <param name="changeInfo"><see cref="IChangeInfo"/></param>
        /// <returns>converted input value</returns>
        public Result<float> Update_InputValue_Value(uint rawInputValue, SignalTypes sensorType, uint calData, IChangeInfo changeInfo)
        {
            // The conversion strategy is picked by sensor type, and the sensor type is passed
            // again so one strategy can serve several types. The result is narrowed to float for
            // display. The calData passed in should be the value that Update_CalData_Value
            // selected for this same sensor type; otherwise the reading is scaled against the
            // wrong range.
            return (float)SensorDataConversionFactory.GetSensorTypeDataConversion(sensorType).ScaleFromRawValue(rawInputValue, sensorType, calData);
        }

        /// <summary>
        /// Update_MaxPotValue_Visible
        /// </summary>
        /// <param name="sensorType">Selected <see cref="SignalTypes"/></param>
        /// <returns>Visibility result for the max pot value</returns>
        public Result<bool> Update_MaxPotValue_Visible(SignalTypes sensorType)
        {
            // Max pot value is shown only for the Potentiometer type, the only type whose
            // calibration can come from MaxPotValue.
            return sensorType == SignalTypes.Potentiometer ? true : false;
        }

        /// <summary>
        /// Update_ThreeWireSensing_Visible
        /// </summary>
        /// <param name="sensorType">Selected <see cref="SignalTypes"/></param>
        /// <returns>Visibility result for the three wire sensing value</returns>
        public Result<bool> Update_ThreeWireSensing_Visible(SignalTypes sensorType)
        {
            // Three-wire sensing is shown for every type declared at or after PtRTD_2_wire, so any
            // type appended to the end of the enum is included.
            return sensorType >= SignalTypes.RTD_PT100 ? true : false;
        }

        /// <summary>
        /// Copies an Alarm 1 value onto the matching Alarm 2 parameter only while the two alarms
        /// are linked; otherwise returns Result.Empty so the Alarm 2 value the user set stays as it
        /// is. The originalSourceOfChange argument is accepted but not used here, so every caller
        /// behaves the same whatever parameter triggered the change.
        /// </summary>
        private static Result<T> UpdateAccordingToAlarm1<T>(bool alarm2SameAsAlarm1, T alarm1ParameterValue, string originalSourceOfChange)
        {
            if (alarm2SameAsAlarm1)
            {
                return alarm1ParameterValue;
            }

            return Result<T>.Empty;
        }

        /// <summary>
        /// Every display format comes from the same mapping entry, so the input value and all alarm
        /// limits show the same precision for a given sensor type.
        /// </summary>
        private static Result<string> UpdateDisplayFormatAccordingToSensorType(SignalTypes sensorType)
        {
            // This uses the same enum-order indexing as the calibration lookup.
            return Definitions.SensorTypeMappings[(int)sensorType].DisplayFormat;
        }

        /// <summary>
        /// The unit is wrapped as a resource token so that it is localized when it is displayed,
        /// and not stored as fixed text.
        /// </summary>
        private static Result<ResourceToken> UpdateUnit(SignalTypes sensorType)
        {
            return new ResourceToken(Definitions.SensorTypeMappings[(int)sensorType].Unit);
        }
    }
}
