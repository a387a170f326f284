/*
 * Declares the rules that derive dependent parameter properties from the parameters they depend
 * on: visibility, value, unit, display format, and minimum and maximum limits. Each deciding input
 * arrives as an argument, so a caller reads the current source values, passes them in and applies
 * the returned Result. Methods that produce a value also take an IChangeInfo. Methods for
 * visibility, unit, format and limits take only the deciding settings. Alarm values come in Online
 * and Offline forms, and only the Online form receives raw device words and calibration data.
 */
using SydaRio.DtmManager.Globalization;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;
using Telsarel.Dtm.TorteVo.Shared;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Model
{
    /// <summary>
    /// Method names follow Update_&lt;Parameter&gt;_&lt;Aspect&gt;, where the aspect is Visible,
    /// Value, Unit, DisplayFormat, MinimumValue or MaximumValue. A change to any argument of a
    /// method means that property must be recomputed.
    /// </summary>
    internal interface IDependencyImplementationCore
    {
        /// <summary>
        /// Visibility here depends only on the sensor signal type, so every change of sensor type
        /// must re-run this and the other SignalTypes-driven rules.
        /// </summary>
        Result<bool> Update_ThreeWireSensing_Visible(SignalTypes sensorType);

        Result<bool> Update_BurnoutAction_Visible(SignalTypes sensorType);

        /// <summary>
        /// The Alarm2ResetType pair splits visibility from value. Visibility needs only the
        /// same-as-alarm-1 flag, while the value also receives alarm 1's reset type and the change
        /// info.
        /// </summary>
        Result<bool> Update_Alarm2ResetType_Visible(bool alarm2SameAsAlarm1);

        /// <summary>
        /// The alarm 1 counterpart is passed next to the flag, so the alarm 2 result can depend on
        /// both. The same shape repeats for alarm 2 type, output type, trip delay and reset delay.
        /// </summary>
        Result<AlarmResetTypes> Update_Alarm2ResetType_Value(bool alarm2SameAsAlarm1, AlarmResetTypes alarm1ResetType, IChangeInfo changeInfo);

        Result<bool> Update_Alarm2Type_Visible(bool alarm2SameAsAlarm1);

        Result<AlarmTypes> Update_Alarm2Type_Value(bool alarm2SameAsAlarm1, AlarmTypes alarm1Type, IChangeInfo changeInfo);

        Result<bool> Update_Alarm2OutputType_Visible(bool alarm2SameAsAlarm1);

        Result<AlarmOutputTypes> Update_Alarm2OutputType_Value(bool alarm2SameAsAlarm1, AlarmOutputTypes alarm1OutputType, IChangeInfo changeInfo);

        /// <summary>
        /// Inhibit visibility depends on both alarm types together, so a change to either alarm's
        /// type must re-run it.
        /// </summary>
        Result<bool> Update_Inhibit_Visible(AlarmTypes alarm1Type, AlarmTypes alarm2Type);

        /// <summary>
        /// Alarm 1 reset delay visibility is driven by the reset type alone.
        /// </summary>
        Result<bool> Update_Alarm1ResetDelay_Visible(AlarmResetTypes alarm1ResetType);

        Result<bool> Update_Alarm2TripDelay_Visible(bool alarm2SameAsAlarm1);

        Result<byte> Update_Alarm2TripDelay_Value(bool alarm2SameAsAlarm1, byte alarm1TripDelay, IChangeInfo changeInfo);

        /// <summary>
        /// Unlike alarm 2 trip delay, whose visibility needs only the flag, reset delay visibility
        /// also needs alarm 2's own reset type.
        /// </summary>
        Result<bool> Update_Alarm2ResetDelay_Visible(bool alarm2SameAsAlarm1, AlarmResetTypes alarm2ResetType);

        Result<byte> Update_Alarm2ResetDelay_Value(bool alarm2SameAsAlarm1, byte alarm1ResetDelay, IChangeInfo changeInfo);

        Result<bool> Update_MaxPotValue_Visible(SignalTypes sensorType);

        /// <summary>
        /// Nine per-range factory calibration words, plus maxPotValue and sensorType, go in on
        /// every call, yet a single uint comes back.
        /// </summary>
        Result<uint> Update_FactoryCalData_Value(uint factoryCalData300V, uint factoryCalData5A, uint factoryCalData25mA, uint factoryCalData12kOhm, uint factoryCalData1k5Ohm, uint factoryCalData750Ohm, uint factoryCalData30V, uint factoryCalData600mV, uint factoryCalData150mV, float maxPotValue, SignalTypes sensorType, IChangeInfo changeInfo);

        /// <summary>
        /// This has the same shape as the factory variant but takes the working calibration words.
        /// Its uint result matches the type of the calData argument that the Online and InputValue
        /// methods take.
        /// </summary>
        Result<uint> Update_CalData_Value(uint calData300V, uint calData5A, uint calData25mA, uint calData12kOhm, uint calData1k5Ohm, uint calData750Ohm, uint calData30V, uint calData600mV, uint calData150mV, float maxPotValue, SignalTypes sensorType, IChangeInfo changeInfo);

        // Alarm1Trip
        Result<ResourceToken> Update_Alarm1Trip_Unit(SignalTypes sensorType);

        /// <summary>
        /// Alarm 1 trip visibility turns on the alarm type alone, while its unit and format follow
        /// the sensor type.
        /// </summary>
        Result<bool> Update_Alarm1Trip_Visible(AlarmTypes alarm1Type);

        Result<string> Update_Alarm1Trip_DisplayFormat(SignalTypes sensorType);

        /// <summary>
        /// The Online form takes the raw trip word and calibration data next to the current float.
        /// The Offline form below drops both, so it can work only from the float and the types.
        /// </summary>
        Result<float> Update_Alarm1Trip_Value_Online(float alarm1Trip, SignalTypes sensorType, AlarmTypes alarm1Type, uint alarm1TripRaw, uint calData, IChangeInfo changeInfo);

        Result<float> Update_Alarm1Trip_Value_Offline(float alarm1Trip, SignalTypes sensorType, AlarmTypes alarm1Type, IChangeInfo changeInfo);

        Result<float> Update_Alarm1Trip_MinimumValue(SignalTypes sensorType);

        Result<float> Update_Alarm1Trip_MaximumValue(SignalTypes sensorType);

        // Alarm1Hysteresis
        Result<ResourceToken> Update_Alarm1Hysteresis_Unit(SignalTypes sensorType);
        
        /// <summary>
        /// Hysteresis visibility also depends on the reset type, not just the alarm type.
        /// </summary>
        Result<bool> Update_Alarm1Hysteresis_Visible(AlarmTypes alarm1Type, AlarmResetTypes alarm1ResetType);

        Result<string> Update_Alarm1Hysteresis_DisplayFormat(SignalTypes sensorType);

        /// <summary>
        /// Online hysteresis needs both the raw trip word and the raw reset word, so both must be
        /// read before calling.
        /// </summary>
        Result<float> Update_Alarm1Hysteresis_Value_Online(float alarm1Hysteresis, SignalTypes sensorType, AlarmTypes alarm1Type, uint alarm1TripRaw, uint alarm1ResetRaw, uint calData, IChangeInfo changeInfo);

        Result<float> Update_Alarm1Hysteresis_Value_Offline(float alarm1Hysteresis, SignalTypes sensorType, AlarmTypes alarm1Type, IChangeInfo changeInfo);

        Result<float> Update_Alarm1Hysteresis_MinimumValue(SignalTypes sensorType);

        /// <summary>
        /// This maximum is the only alarm 1 limit that depends on more than the sensor type. It
        /// also takes the alarm type and the current trip value, so editing the trip must re-run
        /// this limit.
        /// </summary>
        Result<float> Update_Alarm1Hysteresis_MaximumValue(SignalTypes sensorType, AlarmTypes alarm1Type, float alarm1Trip);

        // Alarm1High
        Result<ResourceToken> Update_Alarm1High_Unit(SignalTypes sensorType);

        Result<bool> Update_Alarm1High_Visible(AlarmTypes alarm1Type);

        Result<string> Update_Alarm1High_DisplayFormat(SignalTypes sensorType);

        /// <summary>
        /// Like hysteresis, the online high value takes both raw trip and raw reset words.
        /// </summary>
        Result<float> Update_Alarm1High_Value_Online(float alarm1High, SignalTypes sensorType, AlarmTypes alarm1Type, uint alarm1TripRaw, uint alarm1ResetRaw, uint calData, IChangeInfo changeInfo);

        Result<float> Update_Alarm1High_Value_Offline(float alarm1High, SignalTypes sensorType, AlarmTypes alarm1Type, IChangeInfo changeInfo);

        Result<float> Update_Alarm1High_MinimumValue(SignalTypes sensorType);

        Result<float> Update_Alarm1High_MaximumValue(SignalTypes sensorType);

        // Alarm1Low
        Result<ResourceToken> Update_Alarm1Low_Unit(SignalTypes sensorType);

        Result<bool> Update_Alarm1Low_Visible(AlarmTypes alarm1Type);

        Result<string> Update_Alarm1Low_DisplayFormat(SignalTypes sensorType);

        /// <summary>
        /// The online low value takes only the raw reset word, with no trip word.
        /// </summary>
        Result<float> Update_Alarm1Low_Value_Online(float alarm1Low, SignalTypes sensorType, AlarmTypes alarm1Type, uint alarm1ResetRaw, uint calData, IChangeInfo changeInfo);

        Result<float> Update_Alarm1Low_Value_Offline(float alarm1Low, SignalTypes sensorType, AlarmTypes alarm1Type, IChangeInfo changeInfo);

        Result<float> Update_Alarm1Low_MinimumValue(SignalTypes sensorType);

        Result<float> Update_Alarm1Low_MaximumValue(SignalTypes sensorType);

        // Alarm2Trip
        Result<ResourceToken> Update_Alarm2Trip_Unit(SignalTypes sensorType);
        
        /// <summary>
        /// Alarm 2 visibility methods add the same-as-alarm-1 flag in front of the alarm 2 type.
        /// </summary>
        Result<bool> Update_Alarm2Trip_Visible(bool alarm2SameAsAlarm1, AlarmTypes alarm2Type);

        Result<string> Update_Alarm2Trip_DisplayFormat(SignalTypes sensorType);

        /// <summary>
        /// The alarm 2 online value also takes the flag and alarm 1's trip, so a change to alarm
        /// 1's trip must re-run this too. The alarm 2 hysteresis, high and low value methods follow
        /// the same pattern.
        /// </summary>
        Result<float> Update_Alarm2Trip_Value_Online(float alarm2Trip, SignalTypes sensorType, AlarmTypes alarm2Type, uint alarm2TripRaw, uint calData, bool alarm2SameAsAlarm1, float alarm1Trip, IChangeInfo changeInfo);

        Result<float> Update_Alarm2Trip_Value_Offline(float alarm2Trip, SignalTypes sensorType, AlarmTypes alarm2Type, bool alarm2SameAsAlarm1, float alarm1Trip, IChangeInfo changeInfo);

        Result<float> Update_Alarm2Trip_MinimumValue(SignalTypes sensorType);

        Result<float> Update_Alarm2Trip_MaximumValue(SignalTypes sensorType);

        // Alarm2Hysteresis
        Result<ResourceToken> Update_Alarm2Hysteresis_Unit(SignalTypes sensorType);

        Result<bool> Update_Alarm2Hysteresis_Visible(bool alarm2SameAsAlarm1, AlarmTypes alarm2Type, AlarmResetTypes alarm2ResetType);

        Result<string> Update_Alarm2Hysteresis_DisplayFormat(SignalTypes sensorType);

        Result<float> Update_Alarm2Hysteresis_Value_Online(float alarm2Hysteresis, SignalTypes sensorType, AlarmTypes alarm2Type, uint alarm2TripRaw, uint alarm2ResetRaw, uint calData, bool alarm2SameAsAlarm1, float alarm1Hysteresis, IChangeInfo changeInfo);

        Result<float> Update_Alarm2Hysteresis_Value_Offline(float alarm2Hysteresis, SignalTypes sensorType, AlarmTypes alarm2Type, bool alarm2SameAsAlarm1, float alarm1Hysteresis, IChangeInfo changeInfo);

        Result<float> Update_Alarm2Hysteresis_MinimumValue(SignalTypes sensorType);

        /// <summary>
        /// This mirrors the alarm 1 hysteresis maximum, depending on alarm 2's type and alarm 2's
        /// trip rather than alarm 1's.
        /// </summary>
        Result<float> Update_Alarm2Hysteresis_MaximumValue(SignalTypes sensorType, AlarmTypes alarm2Type, float alarm2Trip);

        // Alarm2High
        Result<ResourceToken> Update_Alarm2High_Unit(SignalTypes sensorType);

        Result<bool> Update_Alarm2High_Visible(bool alarm2SameAsAlarm1, AlarmTypes alarm2Type);

        Result<string> Update_Alarm2High_DisplayFormat(SignalTypes sensorType);

        Result<float> Update_Alarm2High_Value_Online(float alarm2High, SignalTypes sensorType, AlarmTypes alarm2Type, uint alarm2TripRaw, uint alarm2ResetRaw, uint calData, bool alarm2SameAsAlarm1, float alarm1High, IChangeInfo changeInfo);

        Result<float> Update_Alarm2High_Value_Offline(float alarm2High, SignalTypes sensorType, AlarmTypes alarm2Type, bool alarm2SameAsAlarm1, float alarm1High, IChangeInfo changeInfo);

        Result<float> Update_Alarm2High_MinimumValue(SignalTypes sensorType);

        Result<float> Update_Alarm2High_MaximumValue(SignalTypes sensorType);

        // Alarm2Low
        Result<ResourceToken> Update_Alarm2Low_Unit(SignalTypes sensorType);

        Result<bool> Update_Alarm2Low_Visible(bool alarm2SameAsAlarm1, AlarmTypes alarm2Type);

        Result<string> Update_Alarm2Low_DisplayFormat(SignalTypes sensorType);

        Result<float> Update_Alarm2Low_Value_Online(float alarm2Low, SignalTypes sensorType, AlarmTypes alarm2Type, uint alarm2ResetRaw, uint calData, bool alarm2SameAsAlarm1, float alarm1Low, IChangeInfo changeInfo);

        Result<float> Update_Alarm2Low_Value_Offline(float alarm2Low, SignalTypes sensorType, AlarmTypes alarm2Type, bool alarm2SameAsAlarm1, float alarm1Low, IChangeInfo changeInfo);

        Result<float> Update_Alarm2Low_MinimumValue(SignalTypes sensorType);

        Result<float> Update_Alarm2Low_MaximumValue(SignalTypes sensorType);

        // InputValue
        Result<ResourceToken> Update_InputValue_Unit(SignalTypes sensorType);

        /// <summary>
        /// Input value format and unit are chosen by the sensor type only.
        /// </summary>
        Result<string> Update_InputValue_DisplayFormat(SignalTypes sensorType);

        /// <summary>
        /// Unlike the alarm value rules, this takes no current float. The result comes only from
        /// the raw input word, the sensor type and the calibration data.
        /// </summary>
        Result<float> Update_InputValue_Value(uint rawInputValue, SignalTypes sensorType, uint calData, IChangeInfo changeInfo);

        // Alarm2SameAsAlarm1
        Result<bool> Update_Alarm2SameAsAlarm1_Value(AlarmTypes alarm1Type, AlarmTypes alarm2Type, AlarmResetTypes alarm1ResetType, AlarmResetTypes alarm2ResetType, AlarmOutputTypes alarm1OutputType, AlarmOutputTypes alarm2OutputType, byte alarm1TripDelay, byte alarm2TripDelay, byte alarm1ResetDelay, byte alarm2ResetDelay, float alarm1Low, float alarm2Low, float alarm1High, float alarm2High, float alarm1Trip, float alarm2Trip, float alarm1Hysteresis, float alarm2Hysteresis, IChangeInfo changeInfo);
    }
}
