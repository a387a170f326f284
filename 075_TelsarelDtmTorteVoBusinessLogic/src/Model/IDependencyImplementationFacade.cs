/*
 * Declares a set of update handlers that all take the same five arguments: a PropertyChangedInfo,
 * a list of referencing parameters, the target parameter, a numeric property id and an untyped
 * state object. Every member returns void, so any result an implementation produces has to reach
 * its callers through the objects it is handed or through the implementer's own fields. Each
 * member name joins a parameter name to a property suffix such as Visible, Value, Unit,
 * DisplayFormat, MinimumValue or MaximumValue, and several parameter names repeat the same set of
 * suffixes. The interface holds no state and sets no call order, so any ordering or shared data
 * belongs to whoever implements and invokes it.
 */
namespace Telsarel.Dtm.TorteVo.BusinessLogic.Model
{
    using System.Collections.Generic;
    using SydaRio.DtmManager.Parameter.Model.Parameters;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

    /// <summary>
    /// Internal, so only code in this assembly, or in one it grants access through
    /// InternalsVisibleTo, can implement or call it. No member has a body, so a non-abstract class
    /// implementing the interface must supply every one of them. All members share one parameter
    /// list, so a caller can switch between them by name alone and pass the same argument set; a
    /// member added with a different list would break that uniformity.
    /// </summary>
    internal interface IDependencyImplementationFacade
    {
        /// <summary>
        /// The shared parameter list, read from this first member: referencingparameters is an
        /// IList whose length the signature does not bound, so zero entries are allowed.
        /// targetpropertyid is a ushort, so ids range from 0 to 65535. state is typed object, so
        /// the compiler checks nothing about it and any reader must test or cast it. All arguments
        /// except targetpropertyid are reference types, and the signature itself does not rule out
        /// null for any of them.
        /// </summary>
        void Update_ThreeWireSensing_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Like ThreeWireSensing above, BurnoutAction has only a Visible member here. An
        /// implementation of this interface is therefore never asked to update either parameter's
        /// value through it.
        /// </summary>
        void Update_BurnoutAction_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Alarm2ResetType, Alarm2Type and Alarm2OutputType each get a Visible member followed by a
        /// Value member. Because the two signatures are identical, only the suffix tells them
        /// apart, and a caller that picks the wrong one still compiles.
        /// </summary>
        void Update_Alarm2ResetType_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2ResetType_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Type_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Type_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2OutputType_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2OutputType_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Inhibit has only a Visible member, in the same way as ThreeWireSensing and
        /// BurnoutAction.
        /// </summary>
        void Update_Inhibit_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Alarm1ResetDelay has only a Visible member, while Alarm2TripDelay and Alarm2ResetDelay
        /// below each have both Visible and Value. Code that treats the two alarms alike therefore
        /// cannot call a Value member for Alarm1ResetDelay through this interface.
        /// </summary>
        void Update_Alarm1ResetDelay_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Alarm2TripDelay pairs a Visible member with a Value member, matching the Visible and
        /// Value pairs declared above for the Alarm2 type members.
        /// </summary>
        void Update_Alarm2TripDelay_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2TripDelay_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Alarm2ResetDelay follows the same Visible and Value pairing as Alarm2TripDelay directly
        /// above it.
        /// </summary>
        void Update_Alarm2ResetDelay_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2ResetDelay_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// MaxPotValue has only a Visible member in this interface.
        /// </summary>
        void Update_MaxPotValue_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// FactoryCalData and CalData each have only a Value member. Because they are separate
        /// members, an implementation can handle the two parameters differently even though their
        /// signatures match.
        /// </summary>
        void Update_FactoryCalData_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_CalData_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Alarm1Trip opens a block that repeats the same seven suffixes, Unit, Visible,
        /// DisplayFormat, Value_Online, Value_Offline, MinimumValue and MaximumValue, in that order
        /// for Alarm1Trip, Alarm1Hysteresis, Alarm1High and Alarm1Low, and then for their four
        /// Alarm2 counterparts. Keeping the set identical across all eight names gives each of them
        /// the same update points, so a change to one name's suffixes should be made to all eight.
        /// </summary>
        void Update_Alarm1Trip_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Trip_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Trip_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Inside the seven-suffix block, Value is split into Online and Offline members, while
        /// names outside it, such as Alarm2TripDelay or InputValue, have a single Value member. The
        /// split exists only in the names, since both signatures are the same.
        /// </summary>
        void Update_Alarm1Trip_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Trip_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// MinimumValue and MaximumValue are separate from the Value members, so bounds and value
        /// are updated through different calls. The interface sets no order among them.
        /// </summary>
        void Update_Alarm1Trip_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Trip_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Alarm1Hysteresis repeats the seven-suffix pattern that begins at Alarm1Trip.
        /// </summary>
        void Update_Alarm1Hysteresis_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Hysteresis_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Hysteresis_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Hysteresis_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Hysteresis_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Hysteresis_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Hysteresis_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Alarm1High repeats the same seven suffixes as Alarm1Trip and Alarm1Hysteresis.
        /// </summary>
        void Update_Alarm1High_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1High_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1High_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1High_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1High_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1High_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1High_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Alarm1Low closes the Alarm1 half of the seven-suffix block.
        /// </summary>
        void Update_Alarm1Low_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Low_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Low_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Low_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Low_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Low_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm1Low_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Alarm2Trip begins the Alarm2 half of the block. It mirrors Alarm1Trip member for member,
        /// so the two halves can be kept in step when either changes.
        /// </summary>
        void Update_Alarm2Trip_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Trip_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Trip_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Trip_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Trip_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Trip_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Trip_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Alarm2Hysteresis mirrors Alarm1Hysteresis with the same seven suffixes.
        /// </summary>
        void Update_Alarm2Hysteresis_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Hysteresis_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Hysteresis_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Hysteresis_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Hysteresis_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Hysteresis_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Hysteresis_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Alarm2High mirrors Alarm1High with the same seven suffixes.
        /// </summary>
        void Update_Alarm2High_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2High_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2High_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2High_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2High_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2High_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2High_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Alarm2Low mirrors Alarm1Low and ends the seven-suffix block.
        /// </summary>
        void Update_Alarm2Low_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Low_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Low_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Low_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Low_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Low_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_Alarm2Low_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// InputValue has Unit, DisplayFormat and Value members. It has no Visible, MinimumValue or
        /// MaximumValue member, and no Online or Offline split of its value.
        /// </summary>
        void Update_InputValue_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_InputValue_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_InputValue_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Alarm2SameAsAlarm1 has only a Value member. The signature carries no link to the Alarm1
        /// or Alarm2 members above, so any tie between them has to come from the implementation or
        /// from the arguments passed in.
        /// </summary>
        void Update_Alarm2SameAsAlarm1_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);
    }
}
