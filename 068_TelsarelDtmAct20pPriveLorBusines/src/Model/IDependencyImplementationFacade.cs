/*
 * Declares the entry points for dependent-parameter updates. Every member has one shared
 * signature: the PropertyChangedInfo of the change, the list of referencing parameters, the target
 * parameter, a ushort target property id and an untyped state object. None of them returns
 * anything, so any new unit, visibility, display format or value has to be applied through the
 * arguments or other state. Each member shares its name with a member of
 * IDependencyImplementationCore, whose typed arguments and Result return show what that update
 * computes.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Parameters;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model
{
    using Parameter = SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    /// <summary>
    /// Written only against the parameter model's types. The device enumerations such as
    /// SignalTypes and AlarmTypes appear only in the core interface.
    /// </summary>
    internal interface IDependencyImplementationFacade
    {
        #region EngineeringUnitValue

        /// <summary>
        /// Its core counterpart returns the engineering unit as a string, not a ResourceToken, even
        /// though the name ends in _Value.
        /// </summary>
        void Update_EngineeringUnit_Value(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        #endregion

        #region CJCTemperatureUnitValue

        /// <summary>
        /// In the core, this visibility is decided from the signal type alone.
        /// </summary>
        void Update_CJCTemperatureUnit_Visible(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);


        #endregion

        #region ThreeWireSensing

        /// <summary>
        /// The core counterpart decides this visibility from the signal type alone, with no
        /// temperature unit involved.
        /// </summary>
        void Update_ThreeWireSensing_Visible(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        #endregion

        #region InputLow

        /// <summary>
        /// The core counterpart uses the signal type and the CJC temperature unit to produce the
        /// ResourceToken for this unit.
        /// </summary>
        void Update_InputLow_Unit(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        #endregion

        #region InputLow_DisplayFormat

        /// <summary>
        /// The matching core member takes only the signal type and returns the format as a string.
        /// </summary>
        void Update_InputLow_DisplayFormat(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);


        #endregion

        #region InputLow_Value

        /// <summary>
        /// The core counterpart also needs the current input low value and an IChangeInfo. Neither
        /// is a named parameter here, so both must be reached through the arguments or other state.
        /// </summary>
        void Update_InputLow_Value(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        #endregion

        #region InputHigh

        /// <summary>
        /// Mirrors Update_InputLow_Unit for the upper end of the input range, with the same core
        /// inputs.
        /// </summary>
        void Update_InputHigh_Unit(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        #endregion

        #region InputHigh_DisplayFormat

        /// <summary>
        /// Mirrors Update_InputLow_DisplayFormat; the core side again needs only the signal type.
        /// </summary>
        void Update_InputHigh_DisplayFormat(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);


        #endregion

        #region InputHigh_Value

        /// <summary>
        /// The core counterpart takes the current input high value, the signal type and an
        /// IChangeInfo.
        /// </summary>
        void Update_InputHigh_Value(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        #endregion

        #region BurnOutAction

        /// <summary>
        /// In the core this depends on signal type only. Update_AlarmBurnoutAction_Visible, by
        /// contrast, also needs the alarm type.
        /// </summary>
        void Update_BurnOutAction_Visible(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);


        #endregion

        #region Alarms

        #region Alarms.AlarmTrip

        /// <summary>
        /// Alarm unit members work like the input ones: their core counterparts take the signal
        /// type and the CJC temperature unit.
        /// </summary>
        void Update_AlarmTrip_Unit(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// This and the alarm visibility members below depend on the alarm type only in the core.
        /// </summary>
        void Update_AlarmTrip_Visible(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// The core display format for the trip value is chosen from the signal type alone.
        /// </summary>
        void Update_AlarmTrip_DisplayFormat(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// The core counterpart needs the alarm type plus the high, low and current trip values, so
        /// all of them must be obtainable when this runs.
        /// </summary>
        void Update_AlarmTrip_Value(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);


        #endregion

        #region Alarms.AlarmHysteresis

        /// <summary>
        /// Same core inputs as Update_AlarmTrip_Unit: signal type and CJC temperature unit.
        /// </summary>
        void Update_AlarmHysteresis_Unit(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);
        /// <summary>
        /// Visibility of the hysteresis is decided in the core by the alarm type alone.
        /// </summary>
        void Update_AlarmHysteresis_Visible(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// The display format depends only on the signal type in the core.
        /// </summary>
        void Update_AlarmHysteresis_DisplayFormat(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Unlike the other alarm values, the core hysteresis value uses no other alarm value, only
        /// its own value, the signal type and an IChangeInfo.
        /// </summary>
        void Update_AlarmHysteresis_Value(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        #endregion

        #region Alarms.AlarmHigh

        /// <summary>
        /// The core counterpart derives this unit from the signal type and CJC temperature unit.
        /// </summary>
        void Update_AlarmHigh_Unit(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);
        /// <summary>
        /// Decided by alarm type alone in the core.
        /// </summary>
        void Update_AlarmHigh_Visible(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// The format counterpart takes only the signal type.
        /// </summary>
        void Update_AlarmHigh_DisplayFormat(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// The core counterpart takes the alarm type, the trip and window values and the current
        /// high value.
        /// </summary>
        void Update_AlarmHigh_Value(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        #endregion

        #region Alarms.AlarmLow

        /// <summary>
        /// Same unit inputs as the other alarm members.
        /// </summary>
        void Update_AlarmLow_Unit(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);
        /// <summary>
        /// Visibility here follows the alarm type, as for the high alarm.
        /// </summary>
        void Update_AlarmLow_Visible(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// The format counterpart again needs only the signal type.
        /// </summary>
        void Update_AlarmLow_DisplayFormat(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// The core counterpart needs the alarm type, the trip and window values and the current
        /// low value, mirroring the high alarm.
        /// </summary>
        void Update_AlarmLow_Value(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        #endregion

        #region Alarms.AlarmWindow

        /// <summary>
        /// The core counterpart takes the high and low values, while high and low take the window.
        /// An update to one can therefore feed the inputs of the others.
        /// </summary>
        void Update_AlarmWindow_Value(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        #endregion

        #region Alarms.AlarmOutputType

        /// <summary>
        /// The core decides output type visibility from the alarm type only.
        /// </summary>
        void Update_AlarmOutputType_Visible(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        #endregion

        #region Alarms.AlarmBurnoutAction

        /// <summary>
        /// The only alarm member whose core counterpart needs both the signal type and the alarm
        /// type.
        /// </summary>
        void Update_AlarmBurnoutAction_Visible(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        #endregion
        #endregion

        #region InputValue

        /// <summary>
        /// The core counterpart takes the same signal type and CJC temperature unit as every other
        /// unit member.
        /// </summary>
        void Update_InputValue_Unit(PropertyChangedInfo propertychangedinfo,
                                          IList<Parameter.ParameterCore> referencingparameters,
                                          Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state);

        #endregion

    }
}
