/*
 * Declares the calculations behind the device's dependent parameters. Each member takes plain
 * values, such as the signal type, the CJC temperature unit or the alarm type, and returns a
 * Result wrapping a new unit, visibility, display format or value. The suffix of each name sets
 * the wrapped type: _Unit gives a ResourceToken, _Visible a bool, _DisplayFormat a string and
 * _Value a float. The one exception is Update_EngineeringUnit_Value, which gives a string. Every
 * member has a same-named counterpart in IDependencyImplementationFacade.
 */
using SydaRio.DtmManager.Globalization;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model
{
    /// <summary>
    /// Being internal, the interface can only be implemented or used inside this assembly.
    /// </summary>
    internal interface IDependencyImplementationCore
    {

#region EngineeringUnitValue


        /// <summary>
        /// The engineering unit depends on both the signal type and the CJC temperature unit. Like
        /// every _Value member here, it also takes an IChangeInfo.
        /// </summary>
        Result<string> Update_EngineeringUnit_Value(SignalTypes sensorType, TemperatureUnits cJCTemperatureUnit,
                                                    IChangeInfo changeInfo);

#endregion

#region CJCTemperatureUnitValue


        /// <summary>
        /// Visibility of the CJC temperature unit is decided from the signal type alone.
        /// </summary>
        Result<bool> Update_CJCTemperatureUnit_Visible(SignalTypes sensorType);

#endregion


#region ThreeWireSensing


        Result<bool> Update_ThreeWireSensing_Visible(SignalTypes sensorType);

#endregion

#region InputLow


        /// <summary>
        /// Unit members all take the signal type and the CJC temperature unit. Display format
        /// members take only the signal type.
        /// </summary>
        Result<ResourceToken> Update_InputLow_Unit(SignalTypes sensorType, TemperatureUnits cJCTemperatureUnit);

#endregion

#region InputLow_DisplayFormat


        Result<string> Update_InputLow_DisplayFormat(SignalTypes sensorType);

#endregion

#region InputLow_Value


        /// <summary>
        /// The current input low value comes in as an argument next to the signal type, so the
        /// result is computed from the value being replaced.
        /// </summary>
        Result<float> Update_InputLow_Value(float inputLow, SignalTypes sensorType, IChangeInfo changeInfo);

#endregion

#region InputHigh


        Result<ResourceToken> Update_InputHigh_Unit(SignalTypes sensorType, TemperatureUnits cJCTemperatureUnit);

#endregion

#region InputHigh_DisplayFormat


        Result<string> Update_InputHigh_DisplayFormat(SignalTypes sensorType);

#endregion

#region InputHigh_Value


        Result<float> Update_InputHigh_Value(float inputHigh, SignalTypes sensorType, IChangeInfo changeInfo);

#endregion

#region BurnOutAction


        Result<bool> Update_BurnOutAction_Visible(SignalTypes sensorType);

#endregion

#region Alarms

#region Alarms.AlarmTrip


        Result<ResourceToken> Update_AlarmTrip_Unit(SignalTypes sensorType, TemperatureUnits cJCTemperatureUnit);


        /// <summary>
        /// Alarm visibility members take only the alarm type. Update_AlarmBurnoutAction_Visible is
        /// the one alarm visibility member that also needs the signal type.
        /// </summary>
        Result<bool> Update_AlarmTrip_Visible(AlarmTypes alarmType);


        Result<string> Update_AlarmTrip_DisplayFormat(SignalTypes sensorType);


        /// <summary>
        /// The trip value is computed with the alarm type, the high and low alarm values and the
        /// current trip value all passed in together.
        /// </summary>
        Result<float> Update_AlarmTrip_Value(AlarmTypes alarmType, float alarmHigh, float alarmLow, float alarmTrip,
                                             SignalTypes sensorType, IChangeInfo changeInfo);

#endregion

#region Alarms.AlarmHysteresis


        Result<ResourceToken> Update_AlarmHysteresis_Unit(SignalTypes sensorType, TemperatureUnits cJCTemperatureUnit);


        Result<bool> Update_AlarmHysteresis_Visible(AlarmTypes alarmType);


        Result<string> Update_AlarmHysteresis_DisplayFormat(SignalTypes sensorType);


        /// <summary>
        /// Hysteresis takes no other alarm value, only its own current value and the signal type.
        /// </summary>
        Result<float> Update_AlarmHysteresis_Value(float alarmHysteresis, SignalTypes sensorType, IChangeInfo changeInfo);

#endregion

#region Alarms.AlarmHigh


        Result<ResourceToken> Update_AlarmHigh_Unit(SignalTypes sensorType, TemperatureUnits cJCTemperatureUnit);


        Result<bool> Update_AlarmHigh_Visible(AlarmTypes alarmType);


        Result<string> Update_AlarmHigh_DisplayFormat(SignalTypes sensorType);


        /// <summary>
        /// High and low take the trip and window values, while Update_AlarmWindow_Value takes high
        /// and low. These members therefore use one another's values as inputs.
        /// </summary>
        Result<float> Update_AlarmHigh_Value(AlarmTypes alarmType, float alarmTrip, float alarmWindow, float alarmHigh,
                                             SignalTypes sensorType, IChangeInfo changeInfo);

#endregion

#region Alarms.AlarmLow


        Result<ResourceToken> Update_AlarmLow_Unit(SignalTypes sensorType, TemperatureUnits cJCTemperatureUnit);


        Result<bool> Update_AlarmLow_Visible(AlarmTypes alarmType);


        Result<string> Update_AlarmLow_DisplayFormat(SignalTypes sensorType);


        Result<float> Update_AlarmLow_Value(AlarmTypes alarmType, float alarmTrip, float alarmWindow, float alarmLow,
                                            SignalTypes sensorType, IChangeInfo changeInfo);

#endregion

#region Alarms.AlarmWindow


        Result<float> Update_AlarmWindow_Value(AlarmTypes alarmType, float alarmHigh, float alarmLow,
                                               float alarmWindow, SignalTypes sensorType, IChangeInfo changeInfo);

#endregion

#region Alarms.AlarmOutputType


        Result<bool> Update_AlarmOutputType_Visible(AlarmTypes alarmType);

#endregion

#region Alarms.AlarmBurnoutAction


        Result<bool> Update_AlarmBurnoutAction_Visible(SignalTypes sensorType, AlarmTypes alarmType);

#endregion
#endregion

#region InputValue

        /// <summary>
        /// Follows the same argument pattern as the other unit members.
        /// </summary>
        Result<ResourceToken> Update_InputValue_Unit(SignalTypes sensorType, TemperatureUnits cJCTemperatureUnit);

#endregion
    }
}
