/*
 * Keeps the device's parameter attributes in step with one another: each public method is a
 * callback that reads named values from the referencing parameters and converts stored integers to
 * the matching enum types. It passes them to the method of the same name on the injected core
 * object and, only when the core returns a value, writes that value into one fixed property of the
 * target parameter. After every such write the target's IsModified flag is reset to false if the
 * parameter has that property. Callbacks that set a Value also wrap the incoming state and change
 * notice in a ChangeInfoWrapper and pass its ChangeInfo to the core. The wrapper lives until the
 * write is finished. The facade itself keeps no state besides the core reference, so what a
 * callback produces depends only on the current referencing values and on the core.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Common.BusinessLogic;
using PropertyId = SydaRio.DtmManager.Parameter.Model.Parameters.ParameterPropertyId;
using SydaRio.DtmManager.Parameter.Model.Parameters;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Model
{
    /// <summary>
    /// Every callback has the same five-argument shape: change notice, referencing parameters,
    /// target parameter, target property id and an opaque state object. Each body follows one
    /// pattern: read, call the core, then write only if a value came back. This lets any of them be
    /// registered for the target it updates. All callbacks are virtual, so a subclass can replace a
    /// single rule without touching the others.
    /// </summary>
    internal class DependencyImplementationFacade : IDependencyImplementationFacade
    {
        #region Variables
        /// <summary>
        /// This is the only collaborator. All decisions about visibility, unit, display format,
        /// limits and values are delegated to it, and the field is readonly, so the core cannot be
        /// swapped after construction.
        /// </summary>
        private readonly IDependencyImplementationCore _dependencyImplementationCore;
	    #endregion Variables

        #region Constructors
        /// <summary>
        /// Stores the core exactly as given. A null core is accepted here and only fails later,
        /// when the first callback calls through the field.
        /// </summary>
        public DependencyImplementationFacade(IDependencyImplementationCore dependencyImplementationCore)
        {
            // The facade shares this reference with whoever created it and does not copy it, so
            // any state the core keeps is shared by every callback on this instance.
            _dependencyImplementationCore = dependencyImplementationCore;
        }

        #endregion Constructors

        #region Public methods

        #region Dependencies

            /// <summary>
            /// The sensor type is stored as an int, so it is cast to SignalTypes before the core
            /// decides whether the target is shown. The cast does not check the value: an integer
            /// outside the enum's named members reaches the core as an unnamed SignalTypes value.
            /// </summary>
            public virtual void Update_ThreeWireSensing_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The lookup is by literal string, so the name must match the referencing
                // parameter's name exactly. A spelling change on either side breaks the link
                // without any compile-time error.
                var result = _dependencyImplementationCore.Update_ThreeWireSensing_Visible((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                // ContainsValue is checked before Value is read. When the core returns no value,
                // nothing is written, and the target keeps its old visibility and its old
                // IsModified state.
                if (result.ContainsValue)
                {
                    // Only the Visible property is written here. The target's value, unit and
                    // limits are left to their own callbacks.
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    // HasProperty guards the reset because a parameter need not carry an
                    // IsModified property. The reset comes after the write, so whenever a value
                    // was written, IsModified ends up false regardless of what SetProperty did to
                    // it.
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }
            /// <summary>
            /// Uses the same sensor-type input as the three-wire callback but calls a separate core
            /// method. The two targets can therefore be shown or hidden independently for the same
            /// SignalTypes value.
            /// </summary>
            public virtual void Update_BurnoutAction_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // Only SensorType is read. A change to any other referencing parameter produces
                // the same call and the same result as before.
                var result = _dependencyImplementationCore.Update_BurnoutAction_Visible((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                // With no value from the core, the target's current visibility is kept unchanged.
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Visibility of the second alarm's reset type depends only on the Alarm2SameAsAlarm1
            /// flag, which is read as a bool and passed on unchanged.
            /// </summary>
            public virtual void Update_Alarm2ResetType_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // One boolean has two possible inputs. The core therefore maps true and false each
                // to either a visibility or no value.
                var result = _dependencyImplementationCore.Update_Alarm2ResetType_Visible(referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"));
                
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }
            /// <summary>
            /// Value callback for the second alarm's reset type. It passes the shared-settings
            /// flag, alarm 1's reset type and the change context, so the core can derive alarm 2's
            /// reset type from alarm 1's.
            /// </summary>
            public virtual void Update_Alarm2ResetType_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The explicit cast throws InvalidCastException if state holds any other type, so
                // this callback must be registered with a ChangeInfo state. The using block
                // disposes the wrapper only after the target has been written.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // Arguments are positional. The flag comes first, then Alarm1ResetType cast
                    // from its stored int, then the wrapper's ChangeInfo rather than the raw
                    // state.
                    var result = _dependencyImplementationCore.Update_Alarm2ResetType_Value(referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"), 
                                                                              (AlarmResetTypes)referencingparameters.GetParameterValue<int>("Alarm1ResetType"),
                                                                              ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // The core returns an AlarmResetTypes value, which is stored as its
                        // underlying int. This matches how reset types are read back elsewhere in
                        // this class with GetParameterValue<int>. For example, a result whose
                        // underlying value is 2 is stored as 2 and read back as 2.
                        targetparameter.SetProperty(PropertyId.Value, (int)result.Value);
                    
                        // Same reset rule as the visibility callbacks, applied inside the using
                        // block, so the wrapper is still alive at this point.
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }

            /// <summary>
            /// Visibility of the second alarm's type follows only the Alarm2SameAsAlarm1 flag,
            /// matching the reset-type and output-type visibility callbacks.
            /// </summary>
            public virtual void Update_Alarm2Type_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2Type_Visible(referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"));
                
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }
            /// <summary>
            /// Value callback for the second alarm's type. It feeds the core the shared-settings
            /// flag and alarm 1's type, read as an int and cast to AlarmTypes.
            /// </summary>
            public virtual void Update_Alarm2Type_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // State must be a ChangeInfo for the cast to succeed. The wrapper is disposed at
                // the end of the block, after the conditional write below.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    var result = _dependencyImplementationCore.Update_Alarm2Type_Value(referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"),
                                                                        (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"),
                                                                        ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // The AlarmTypes result is converted back to int before storing, so that
                        // the GetParameterValue<int>("Alarm2Type") reads elsewhere in this class
                        // receive the same number the core chose.
                        targetparameter.SetProperty(PropertyId.Value, (int)result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }

            /// <summary>
            /// Visibility of the second alarm's output type, again driven only by the
            /// Alarm2SameAsAlarm1 flag.
            /// </summary>
            public virtual void Update_Alarm2OutputType_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2OutputType_Visible(referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"));
                
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }
            /// <summary>
            /// Value callback for the second alarm's output type. It pairs the shared-settings flag
            /// with alarm 1's output type, cast from its stored int to AlarmOutputTypes.
            /// </summary>
            public virtual void Update_Alarm2OutputType_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The ChangeInfoWrapper combines the incoming state with the change notice, and
                // only its ChangeInfo is handed to the core.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    var result = _dependencyImplementationCore.Update_Alarm2OutputType_Value(referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"),
                                                                              (AlarmOutputTypes)referencingparameters.GetParameterValue<int>("Alarm1OutputType"),
                                                                              ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // The enum result is stored as an int, keeping the representation used by
                        // the GetParameterValue<int>("Alarm2OutputType") read in the
                        // shared-settings callback.
                        targetparameter.SetProperty(PropertyId.Value, (int)result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }

            /// <summary>
            /// The inhibit target's visibility depends on both alarm types together. Each is read
            /// as an int and cast separately, so a change to either alarm's type leads to the same
            /// two-input core call.
            /// </summary>
            public virtual void Update_Inhibit_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // Argument order matters: alarm 1's type is passed first and alarm 2's type
                // second, and both have the same enum type, so swapping them would still compile.
                var result = _dependencyImplementationCore.Update_Inhibit_Visible((AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"), (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"));
                
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }
            /// <summary>
            /// Visibility of alarm 1's reset delay is decided from alarm 1's reset type alone, cast
            /// from int to AlarmResetTypes.
            /// </summary>
            public virtual void Update_Alarm1ResetDelay_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // Only Alarm1ResetType is consulted. The Alarm2SameAsAlarm1 flag plays no part for
                // alarm 1.
                var result = _dependencyImplementationCore.Update_Alarm1ResetDelay_Visible((AlarmResetTypes)referencingparameters.GetParameterValue<int>("Alarm1ResetType"));
                
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Visibility of alarm 2's trip delay follows only the Alarm2SameAsAlarm1 flag.
            /// </summary>
            public virtual void Update_Alarm2TripDelay_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2TripDelay_Visible(referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"));
                
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }
            /// <summary>
            /// Value callback for alarm 2's trip delay. It reads alarm 1's trip delay as a byte, so
            /// the value handed to the core lies between 0 and 255, and passes it with the
            /// shared-settings flag.
            /// </summary>
            public virtual void Update_Alarm2TripDelay_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The cast of state to ChangeInfo must succeed before anything else in the method
                // runs.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // The flag is read before the delay, in argument order, and both lookups
                    // finish before the core is called.
                    var result = _dependencyImplementationCore.Update_Alarm2TripDelay_Value(referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"),
                                                                              referencingparameters.GetParameterValue<byte>("Alarm1TripDelay"),
                                                                              ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // Unlike the enum-valued callbacks, the delay result is written without a
                        // cast, so its stored type is whatever type the core returns.
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }

            /// <summary>
            /// Visibility of alarm 2's reset delay uses two inputs: the shared-settings flag and
            /// alarm 2's own reset type, cast from int.
            /// </summary>
            public virtual void Update_Alarm2ResetDelay_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // Note the asymmetry with alarm 1: here the flag is passed as well as the reset
                // type, so the core can base the answer on either.
                var result = _dependencyImplementationCore.Update_Alarm2ResetDelay_Visible(referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"), (AlarmResetTypes)referencingparameters.GetParameterValue<int>("Alarm2ResetType"));
                
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }
            /// <summary>
            /// Value callback for alarm 2's reset delay. It passes the shared-settings flag and
            /// alarm 1's reset delay, read as a byte in the range 0 to 255.
            /// </summary>
            public virtual void Update_Alarm2ResetDelay_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The wrapper exists only for the duration of this call and is disposed on every
                // exit path, including an exception from the core or from SetProperty.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    var result = _dependencyImplementationCore.Update_Alarm2ResetDelay_Value(referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"),
                                                                              referencingparameters.GetParameterValue<byte>("Alarm1ResetDelay"),
                                                                              ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // The core's result is stored directly as the target's Value, with no
                        // conversion.
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }

            /// <summary>
            /// Visibility of the maximum pot value target depends only on the sensor type. The pot
            /// value itself is later read as a float by the calibration callbacks.
            /// </summary>
            public virtual void Update_MaxPotValue_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The stored sensor type is an int, so it is cast to SignalTypes before the call,
                // as in every sensor-driven callback here.
                var result = _dependencyImplementationCore.Update_MaxPotValue_Visible((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Value callback over the nine factory calibration words, each read as a uint, plus
            /// MaxPotValue as a float and the sensor type. Together these eleven inputs plus the
            /// change context let the core produce a single value from them.
            /// </summary>
            public virtual void Update_FactoryCalData_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The state must be a ChangeInfo. Its wrapper covers both the core call and the
                // write.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // The arguments are positional and all nine words share the uint type.
                    // Swapping two names would silently feed one range's word in place of another
                    // without any compile error.
                    var result = _dependencyImplementationCore.Update_FactoryCalData_Value(referencingparameters.GetParameterValue<uint>("FactoryCalData300V"),
                                                                                referencingparameters.GetParameterValue<uint>("FactoryCalData5A"),
                                                                                referencingparameters.GetParameterValue<uint>("FactoryCalData25mA"),
                                                                                referencingparameters.GetParameterValue<uint>("FactoryCalData12kOhm"),
                                                                                referencingparameters.GetParameterValue<uint>("FactoryCalData1k5Ohm"),
                                                                                referencingparameters.GetParameterValue<uint>("FactoryCalData750Ohm"),
                                                                                referencingparameters.GetParameterValue<uint>("FactoryCalData30V"),
                                                                                referencingparameters.GetParameterValue<uint>("FactoryCalData600mV"),
                                                                                referencingparameters.GetParameterValue<uint>("FactoryCalData150mV"),
                                                                                referencingparameters.GetParameterValue<float>("MaxPotValue"),
                                                                                (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"),
                                                                                ciw.ChangeInfo);
                    // When the core returns no value, the target keeps its previous value, so an
                    // unrecognised sensor type does not overwrite it.
                    if (result.ContainsValue)
                    {
                        // The result is written as-is, with no cast, so the stored type follows
                        // the core's return type.
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }
            /// <summary>
            /// Same shape as the factory calibration callback, but over the nine non-factory
            /// calibration words. The same MaxPotValue and sensor-type inputs are passed, so both
            /// callbacks see the same selection criteria.
            /// </summary>
            public virtual void Update_CalData_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The change context is wrapped the same way as in every value callback. The core
                // receives the wrapper's ChangeInfo.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // The order of the nine words matches the factory callback, and the core
                    // method relies on that order because all nine arguments are uints.
                    var result = _dependencyImplementationCore.Update_CalData_Value(referencingparameters.GetParameterValue<uint>("CalData300V"),
                                                                                referencingparameters.GetParameterValue<uint>("CalData5A"),
                                                                                referencingparameters.GetParameterValue<uint>("CalData25mA"),
                                                                                referencingparameters.GetParameterValue<uint>("CalData12kOhm"),
                                                                                referencingparameters.GetParameterValue<uint>("CalData1k5Ohm"),
                                                                                referencingparameters.GetParameterValue<uint>("CalData750Ohm"),
                                                                                referencingparameters.GetParameterValue<uint>("CalData30V"),
                                                                                referencingparameters.GetParameterValue<uint>("CalData600mV"),
                                                                                referencingparameters.GetParameterValue<uint>("CalData150mV"),
                                                                                referencingparameters.GetParameterValue<float>("MaxPotValue"),
                                                                                (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"),
                                                                                ciw.ChangeInfo);
                    
                    // Nothing is written if the core returns no value, so an earlier result stays
                    // in place.
                    if (result.ContainsValue)
                    {
                        // Writes the derived calibration value. Several callbacks here read a
                        // parameter named CalData as a uint.
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }

            /// <summary>
            /// Unit of alarm 1's trip threshold, chosen by the core from the sensor type alone.
            /// </summary>
            public virtual void Update_Alarm1Trip_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // Every Unit callback in this class reads only SensorType. A sensor change
                // therefore updates all units through their separate callbacks.
                var result = _dependencyImplementationCore.Update_Alarm1Trip_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Only the Unit property is written. The threshold's stored value is not
                    // converted here.
                    targetparameter.SetProperty(PropertyId.Unit, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Visibility of alarm 1's trip threshold depends on alarm 1's type, not on the sensor
            /// type.
            /// </summary>
            public virtual void Update_Alarm1Trip_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The int is cast to AlarmTypes with no range check, so an unnamed type value
                // reaches the core unchanged.
                var result = _dependencyImplementationCore.Update_Alarm1Trip_Visible((AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"));
                
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Display format of alarm 1's trip threshold, chosen from the sensor type.
            /// </summary>
            public virtual void Update_Alarm1Trip_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // Unit and display format come from separate core calls with the same input.
                // Changing one rule does not change the other.
                var result = _dependencyImplementationCore.Update_Alarm1Trip_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // The format result is stored in DisplayFormat exactly as the core returned
                    // it.
                    targetparameter.SetProperty(PropertyId.DisplayFormat, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Value of alarm 1's trip threshold when raw data is involved. Besides the current
            /// float value, sensor type and alarm type, it passes the raw trip word Alarm1TripRaw
            /// and the CalData word, so the core can work from the raw word and the calibration.
            /// </summary>
            public virtual void Update_Alarm1Trip_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The state must be a ChangeInfo, and the wrapper stays open until after the
                // write.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // Argument order is: current value, sensor type, alarm type, raw trip word,
                    // calibration word, context. The two uint words are adjacent, so they must not
                    // be swapped.
                    var result = _dependencyImplementationCore.Update_Alarm1Trip_Value_Online(referencingparameters.GetParameterValue<float>("Alarm1Trip"), 
                                                                                   (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), 
                                                                                   (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"),
                                                                                   referencingparameters.GetParameterValue<uint>("Alarm1TripRaw"),
                                                                                   referencingparameters.GetParameterValue<uint>("CalData"),
                                                                                   ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // When the core returns a value it replaces the trip threshold. Otherwise
                        // the current value is kept.
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }
            /// <summary>
            /// The counterpart of the online callback that reads no raw trip word and no CalData.
            /// The core gets only the current float value, the sensor type and alarm 1's type.
            /// </summary>
            public virtual void Update_Alarm1Trip_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The same wrapper lifetime applies as in the online variant, so the two variants
                // differ only in their inputs.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // With no raw inputs, the result can depend only on the current value, the
                    // sensor type and the alarm type.
                    var result = _dependencyImplementationCore.Update_Alarm1Trip_Value_Offline(referencingparameters.GetParameterValue<float>("Alarm1Trip"), 
                                                                                   (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), 
                                                                                   (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"),
                                                                                   ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }

            /// <summary>
            /// Lower limit for alarm 1's trip threshold, derived from the sensor type.
            /// </summary>
            public virtual void Update_Alarm1Trip_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // Only SensorType feeds the limit, so the limit does not move when the alarm type
                // changes.
                var result = _dependencyImplementationCore.Update_Alarm1Trip_MinimumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to MinimumValue. The threshold's current value is not clamped by
                    // this callback.
                    targetparameter.SetProperty(PropertyId.MinimumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Upper limit for alarm 1's trip threshold, derived from the sensor type alone, like
            /// its lower limit.
            /// </summary>
            public virtual void Update_Alarm1Trip_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm1Trip_MaximumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to MaximumValue. Any clamping of the current value is left to
                    // whatever enforces the limits.
                    targetparameter.SetProperty(PropertyId.MaximumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Unit of alarm 1's hysteresis, chosen from the sensor type in the same way as the
            /// trip unit.
            /// </summary>
            public virtual void Update_Alarm1Hysteresis_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm1Hysteresis_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Only the Unit property changes. Together with the display-format callback,
                    // it controls how the hysteresis is presented.
                    targetparameter.SetProperty(PropertyId.Unit, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Visibility of alarm 1's hysteresis needs two inputs, alarm 1's type and alarm 1's
            /// reset type. Both are read as ints and cast to their enums.
            /// </summary>
            public virtual void Update_Alarm1Hysteresis_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The alarm type is passed first and the reset type second. The two enum types
                // differ, so swapping them would not compile.
                var result = _dependencyImplementationCore.Update_Alarm1Hysteresis_Visible((AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"), 
                                                                                    (AlarmResetTypes)referencingparameters.GetParameterValue<int>("Alarm1ResetType"));
                
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Display format of alarm 1's hysteresis, chosen from the sensor type.
            /// </summary>
            public virtual void Update_Alarm1Hysteresis_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm1Hysteresis_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // The result is stored in DisplayFormat unchanged.
                    targetparameter.SetProperty(PropertyId.DisplayFormat, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Value of alarm 1's hysteresis from raw data. It passes both the raw trip word and
            /// the raw reset word as well as CalData, so the core can relate the two raw words when
            /// it computes the value.
            /// </summary>
            public virtual void Update_Alarm1Hysteresis_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The cast of state to ChangeInfo happens first. If it fails, no lookup, core call
                // or write takes place.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // Three uint arguments follow one another: trip raw, reset raw, calibration.
                    // Their order must match the core method, because the types cannot catch a
                    // swap.
                    var result = _dependencyImplementationCore.Update_Alarm1Hysteresis_Value_Online(referencingparameters.GetParameterValue<float>("Alarm1Hysteresis"), 
                                                                                   (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), 
                                                                                   (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"),
                                                                                   referencingparameters.GetParameterValue<uint>("Alarm1TripRaw"),
                                                                                   referencingparameters.GetParameterValue<uint>("Alarm1ResetRaw"),
                                                                                   referencingparameters.GetParameterValue<uint>("CalData"),
                                                                                   ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // Replaces the hysteresis only when the core supplies a value.
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }
            /// <summary>
            /// The counterpart of the online callback that uses no raw words. The core sees only
            /// the current hysteresis, the sensor type and alarm 1's type.
            /// </summary>
            public virtual void Update_Alarm1Hysteresis_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The wrapper is disposed after the conditional write, the same as in every other
                // value callback.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // Three lookups are made in order before the core call. There are no uint
                    // inputs here.
                    var result = _dependencyImplementationCore.Update_Alarm1Hysteresis_Value_Offline(
                        referencingparameters.GetParameterValue<float>("Alarm1Hysteresis"),
                        (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"),
                        (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"),
                        ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }

            /// <summary>
            /// Lower limit for alarm 1's hysteresis, derived from the sensor type only.
            /// </summary>
            public virtual void Update_Alarm1Hysteresis_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm1Hysteresis_MinimumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to MinimumValue. The hysteresis value itself is untouched.
                    targetparameter.SetProperty(PropertyId.MinimumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Upper limit for alarm 1's hysteresis. Unlike the other limit callbacks, it also
            /// reads alarm 1's type and its current trip threshold, so the limit can move whenever
            /// the trip value changes.
            /// </summary>
            public virtual void Update_Alarm1Hysteresis_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // Argument order is sensor type, alarm type, then the trip threshold read as a
                // float.
                var result = _dependencyImplementationCore.Update_Alarm1Hysteresis_MaximumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"), referencingparameters.GetParameterValue<float>("Alarm1Trip"));
                
                if (result.ContainsValue)
                {
                    // Written to MaximumValue, so this limit reflects the trip value read at the
                    // time of the call.
                    targetparameter.SetProperty(PropertyId.MaximumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Unit of alarm 1's high threshold, chosen from the sensor type.
            /// </summary>
            public virtual void Update_Alarm1High_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm1High_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to Unit, the same as for the trip and hysteresis units.
                    targetparameter.SetProperty(PropertyId.Unit, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Visibility of alarm 1's high threshold, decided by alarm 1's type only.
            /// </summary>
            public virtual void Update_Alarm1High_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The same single alarm-type input is used for the trip, high and low visibility
                // of alarm 1, each through its own core method.
                var result = _dependencyImplementationCore.Update_Alarm1High_Visible((AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"));
                
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Display format of alarm 1's high threshold, chosen from the sensor type.
            /// </summary>
            public virtual void Update_Alarm1High_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm1High_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Stored in DisplayFormat exactly as returned.
                    targetparameter.SetProperty(PropertyId.DisplayFormat, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Value of alarm 1's high threshold from raw data. Like the hysteresis callback, it
            /// passes both raw words, trip and reset, together with CalData.
            /// </summary>
            public virtual void Update_Alarm1High_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The state is cast and wrapped before the lookups run.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // The current value comes first, then sensor type, alarm type, trip raw, reset
                    // raw, calibration word and context.
                    var result = _dependencyImplementationCore.Update_Alarm1High_Value_Online(referencingparameters.GetParameterValue<float>("Alarm1High"), 
                                                                                   (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), 
                                                                                   (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"),
                                                                                   referencingparameters.GetParameterValue<uint>("Alarm1TripRaw"),
                                                                                   referencingparameters.GetParameterValue<uint>("Alarm1ResetRaw"),
                                                                                   referencingparameters.GetParameterValue<uint>("CalData"),
                                                                                   ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // The high threshold is replaced only when the core returns a value.
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }
            /// <summary>
            /// The counterpart of the online callback that uses no raw words, working only from the
            /// current high value, the sensor type and alarm 1's type.
            /// </summary>
            public virtual void Update_Alarm1High_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The wrapper lifetime is the same as in the online variant.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    var result = _dependencyImplementationCore.Update_Alarm1High_Value_Offline(referencingparameters.GetParameterValue<float>("Alarm1High"), 
                                                                                   (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), 
                                                                                   (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"),
                                                                                   ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }

            /// <summary>
            /// Lower limit for alarm 1's high threshold, from the sensor type.
            /// </summary>
            public virtual void Update_Alarm1High_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm1High_MinimumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to MinimumValue only.
                    targetparameter.SetProperty(PropertyId.MinimumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Upper limit for alarm 1's high threshold, from the sensor type. Unlike the
            /// hysteresis limit, it reads no other threshold.
            /// </summary>
            public virtual void Update_Alarm1High_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm1High_MaximumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to MaximumValue only.
                    targetparameter.SetProperty(PropertyId.MaximumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Unit of alarm 1's low threshold, chosen from the sensor type.
            /// </summary>
            public virtual void Update_Alarm1Low_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm1Low_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to Unit.
                    targetparameter.SetProperty(PropertyId.Unit, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Visibility of alarm 1's low threshold, decided by alarm 1's type.
            /// </summary>
            public virtual void Update_Alarm1Low_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The alarm type is cast from its stored int before the call.
                var result = _dependencyImplementationCore.Update_Alarm1Low_Visible((AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"));
                
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Display format of alarm 1's low threshold, chosen from the sensor type.
            /// </summary>
            public virtual void Update_Alarm1Low_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm1Low_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Stored in DisplayFormat as returned.
                    targetparameter.SetProperty(PropertyId.DisplayFormat, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Value of alarm 1's low threshold from raw data. Unlike the high and hysteresis
            /// callbacks, it passes only the raw reset word, not the raw trip word, along with
            /// CalData.
            /// </summary>
            public virtual void Update_Alarm1Low_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The state must be a ChangeInfo, or the cast throws before any lookup.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // Argument order is current value, sensor type, alarm type, reset raw,
                    // calibration word, context. Only two uint arguments are passed here.
                    var result = _dependencyImplementationCore.Update_Alarm1Low_Value_Online(referencingparameters.GetParameterValue<float>("Alarm1Low"), 
                                                                                   (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), 
                                                                                   (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"),
                                                                                   referencingparameters.GetParameterValue<uint>("Alarm1ResetRaw"),
                                                                                   referencingparameters.GetParameterValue<uint>("CalData"),
                                                                                   ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // The low threshold changes only if the core supplies a value.
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }
            /// <summary>
            /// The counterpart of the online callback that uses no raw words, with the current low
            /// value, the sensor type and alarm 1's type.
            /// </summary>
            public virtual void Update_Alarm1Low_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The wrapper is disposed after the conditional write.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    var result = _dependencyImplementationCore.Update_Alarm1Low_Value_Offline(referencingparameters.GetParameterValue<float>("Alarm1Low"), 
                                                                                   (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), 
                                                                                   (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"),
                                                                                   ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }

            /// <summary>
            /// Lower limit for alarm 1's low threshold, from the sensor type.
            /// </summary>
            public virtual void Update_Alarm1Low_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm1Low_MinimumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to MinimumValue only.
                    targetparameter.SetProperty(PropertyId.MinimumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Upper limit for alarm 1's low threshold, from the sensor type.
            /// </summary>
            public virtual void Update_Alarm1Low_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm1Low_MaximumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to MaximumValue only.
                    targetparameter.SetProperty(PropertyId.MaximumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Unit of alarm 2's trip threshold, chosen from the sensor type. The
            /// Alarm2SameAsAlarm1 flag is not consulted for units.
            /// </summary>
            public virtual void Update_Alarm2Trip_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2Trip_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to Unit.
                    targetparameter.SetProperty(PropertyId.Unit, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Visibility of alarm 2's trip threshold depends on the shared-settings flag and alarm
            /// 2's own type. Alarm 1's visibility callbacks have no flag input.
            /// </summary>
            public virtual void Update_Alarm2Trip_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The flag is passed first and alarm 2's type second.
                var result = _dependencyImplementationCore.Update_Alarm2Trip_Visible(referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"), (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"));
                
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Display format of alarm 2's trip threshold, from the sensor type, with no
            /// shared-settings input.
            /// </summary>
            public virtual void Update_Alarm2Trip_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2Trip_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Stored in DisplayFormat as returned.
                    targetparameter.SetProperty(PropertyId.DisplayFormat, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Value of alarm 2's trip threshold from raw data. It passes alarm 2's value, sensor
            /// type, type, raw trip word and CalData, and also the shared-settings flag and alarm
            /// 1's trip value. Which of the two the result follows is decided in the core.
            /// </summary>
            public virtual void Update_Alarm2Trip_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The wrapper is created before the eight lookups and disposed after the write.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // Two floats appear in this list, alarm 2's trip first and alarm 1's trip
                    // last. Swapping them would compile but give the core the wrong roles.
                    var result = _dependencyImplementationCore.Update_Alarm2Trip_Value_Online(referencingparameters.GetParameterValue<float>("Alarm2Trip"), 
                                                                                   (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), 
                                                                                   (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"),
                                                                                   referencingparameters.GetParameterValue<uint>("Alarm2TripRaw"),
                                                                                   referencingparameters.GetParameterValue<uint>("CalData"),
                                                                                   referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"),
                                                                                   referencingparameters.GetParameterValue<float>("Alarm1Trip"),
                                                                                   ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // Replaces alarm 2's trip threshold only when the core returns a value.
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }
            /// <summary>
            /// The counterpart of the online callback that uses no raw words. It still receives the
            /// shared-settings flag and alarm 1's trip value, so the link to alarm 1 does not
            /// depend on raw data.
            /// </summary>
            public virtual void Update_Alarm2Trip_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The state must be a ChangeInfo. The cast runs before the lookups.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // Argument order is alarm 2's trip, sensor type, alarm 2's type, flag, alarm
                    // 1's trip, context.
                    var result = _dependencyImplementationCore.Update_Alarm2Trip_Value_Offline(
                        referencingparameters.GetParameterValue<float>("Alarm2Trip"),
                        (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"),
                        (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"),
                        referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"),
                        referencingparameters.GetParameterValue<float>("Alarm1Trip"),
                        ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }

            /// <summary>
            /// Lower limit for alarm 2's trip threshold, from the sensor type.
            /// </summary>
            public virtual void Update_Alarm2Trip_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2Trip_MinimumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to MinimumValue only.
                    targetparameter.SetProperty(PropertyId.MinimumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Upper limit for alarm 2's trip threshold, from the sensor type.
            /// </summary>
            public virtual void Update_Alarm2Trip_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2Trip_MaximumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to MaximumValue only.
                    targetparameter.SetProperty(PropertyId.MaximumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Unit of alarm 2's hysteresis, chosen from the sensor type.
            /// </summary>
            public virtual void Update_Alarm2Hysteresis_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2Hysteresis_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to Unit.
                    targetparameter.SetProperty(PropertyId.Unit, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Visibility of alarm 2's hysteresis has three inputs: the shared-settings flag, alarm
            /// 2's type and alarm 2's reset type. That is one more input than alarm 1's hysteresis
            /// visibility.
            /// </summary>
            public virtual void Update_Alarm2Hysteresis_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The flag comes first, then the type, then the reset type. Each enum is cast from
                // its stored int.
                var result = _dependencyImplementationCore.Update_Alarm2Hysteresis_Visible(referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"), (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"), 
                                                                                    (AlarmResetTypes)referencingparameters.GetParameterValue<int>("Alarm2ResetType"));
                
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Display format of alarm 2's hysteresis, chosen from the sensor type.
            /// </summary>
            public virtual void Update_Alarm2Hysteresis_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2Hysteresis_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Stored in DisplayFormat as returned.
                    targetparameter.SetProperty(PropertyId.DisplayFormat, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Value of alarm 2's hysteresis from raw data. It passes both of alarm 2's raw words
            /// and CalData, plus the shared-settings flag and alarm 1's hysteresis, which gives
            /// nine arguments including the context.
            /// </summary>
            public virtual void Update_Alarm2Hysteresis_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The wrapper is disposed after the write, even if a lookup or the core throws.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // Three uints follow each other (trip raw, reset raw, calibration word),
                    // followed by the flag and alarm 1's float. The order must match the core
                    // method.
                    var result = _dependencyImplementationCore.Update_Alarm2Hysteresis_Value_Online(referencingparameters.GetParameterValue<float>("Alarm2Hysteresis"), 
                                                                                   (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), 
                                                                                   (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"),
                                                                                   referencingparameters.GetParameterValue<uint>("Alarm2TripRaw"),
                                                                                   referencingparameters.GetParameterValue<uint>("Alarm2ResetRaw"),
                                                                                   referencingparameters.GetParameterValue<uint>("CalData"),
                                                                                   referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"),
                                                                                   referencingparameters.GetParameterValue<float>("Alarm1Hysteresis"),
                                                                                   ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // The hysteresis is replaced only when the core provides a value.
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }
            /// <summary>
            /// The counterpart of the online callback that uses no raw words, keeping the
            /// shared-settings flag and alarm 1's hysteresis among its inputs.
            /// </summary>
            public virtual void Update_Alarm2Hysteresis_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The state must be a ChangeInfo for the wrapper to be built.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // Argument order is alarm 2's hysteresis, sensor type, alarm 2's type, flag,
                    // alarm 1's hysteresis, context.
                    var result = _dependencyImplementationCore.Update_Alarm2Hysteresis_Value_Offline(
                        referencingparameters.GetParameterValue<float>("Alarm2Hysteresis"),
                        (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"),
                        (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"),
                        referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"),
                        referencingparameters.GetParameterValue<float>("Alarm1Hysteresis"),
                        ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }

            /// <summary>
            /// Lower limit for alarm 2's hysteresis, from the sensor type.
            /// </summary>
            public virtual void Update_Alarm2Hysteresis_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2Hysteresis_MinimumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to MinimumValue only.
                    targetparameter.SetProperty(PropertyId.MinimumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Upper limit for alarm 2's hysteresis. It also reads alarm 2's type and alarm 2's
            /// current trip threshold, so a new trip value can change this limit.
            /// </summary>
            public virtual void Update_Alarm2Hysteresis_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // This uses alarm 2's own trip value, not alarm 1's, even when the shared-settings
                // flag is set, because the flag is not read here.
                var result = _dependencyImplementationCore.Update_Alarm2Hysteresis_MaximumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"), referencingparameters.GetParameterValue<float>("Alarm2Trip"));
                
                if (result.ContainsValue)
                {
                    // Written to MaximumValue only.
                    targetparameter.SetProperty(PropertyId.MaximumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Unit of alarm 2's high threshold, chosen from the sensor type.
            /// </summary>
            public virtual void Update_Alarm2High_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2High_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to Unit.
                    targetparameter.SetProperty(PropertyId.Unit, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Visibility of alarm 2's high threshold, from the shared-settings flag and alarm 2's
            /// type.
            /// </summary>
            public virtual void Update_Alarm2High_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2High_Visible(referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"), (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"));
                
                if (result.ContainsValue)
                {
                    // Only Visible changes. Alarm 2's other high-threshold properties have their
                    // own callbacks.
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Display format of alarm 2's high threshold, chosen from the sensor type.
            /// </summary>
            public virtual void Update_Alarm2High_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2High_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Stored in DisplayFormat as returned.
                    targetparameter.SetProperty(PropertyId.DisplayFormat, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Value of alarm 2's high threshold from raw data. It takes both of alarm 2's raw
            /// words and CalData, with the shared-settings flag and alarm 1's high value as the
            /// last data inputs.
            /// </summary>
            public virtual void Update_Alarm2High_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The state is cast to ChangeInfo and wrapped before any lookup runs.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // Two floats, alarm 2's high first and alarm 1's high last, surround the raw
                    // and flag arguments. Their positions define their roles in the core.
                    var result = _dependencyImplementationCore.Update_Alarm2High_Value_Online(referencingparameters.GetParameterValue<float>("Alarm2High"), 
                                                                                   (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), 
                                                                                   (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"),
                                                                                   referencingparameters.GetParameterValue<uint>("Alarm2TripRaw"),
                                                                                   referencingparameters.GetParameterValue<uint>("Alarm2ResetRaw"),
                                                                                   referencingparameters.GetParameterValue<uint>("CalData"),
                                                                                   referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"),
                                                                                   referencingparameters.GetParameterValue<float>("Alarm1High"),
                                                                                   ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // Alarm 2's high threshold is replaced only when the core returns a value.
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }
            /// <summary>
            /// The counterpart of the online callback that uses no raw words, taking alarm 2's high
            /// value, sensor type, alarm 2's type, the flag and alarm 1's high value.
            /// </summary>
            public virtual void Update_Alarm2High_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The wrapper lifetime is the same as in the online variant.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    var result = _dependencyImplementationCore.Update_Alarm2High_Value_Offline(
                        referencingparameters.GetParameterValue<float>("Alarm2High"),
                        (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"),
                        (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"),
                        referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"),
                        referencingparameters.GetParameterValue<float>("Alarm1High"),
                        ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }

            /// <summary>
            /// Lower limit for alarm 2's high threshold, from the sensor type.
            /// </summary>
            public virtual void Update_Alarm2High_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2High_MinimumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to MinimumValue only.
                    targetparameter.SetProperty(PropertyId.MinimumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Upper limit for alarm 2's high threshold, from the sensor type.
            /// </summary>
            public virtual void Update_Alarm2High_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2High_MaximumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to MaximumValue only.
                    targetparameter.SetProperty(PropertyId.MaximumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Unit of alarm 2's low threshold, chosen from the sensor type.
            /// </summary>
            public virtual void Update_Alarm2Low_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2Low_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to Unit.
                    targetparameter.SetProperty(PropertyId.Unit, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Visibility of alarm 2's low threshold, from the shared-settings flag and alarm 2's
            /// type.
            /// </summary>
            public virtual void Update_Alarm2Low_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2Low_Visible(referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"), (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"));
                
                if (result.ContainsValue)
                {
                    // Only Visible is written.
                    targetparameter.SetProperty(PropertyId.Visible, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Display format of alarm 2's low threshold, chosen from the sensor type.
            /// </summary>
            public virtual void Update_Alarm2Low_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2Low_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Stored in DisplayFormat as returned.
                    targetparameter.SetProperty(PropertyId.DisplayFormat, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Value of alarm 2's low threshold from raw data. Like alarm 1's low callback, it
            /// passes only the raw reset word, not the trip word, along with CalData, the flag and
            /// alarm 1's low value.
            /// </summary>
            public virtual void Update_Alarm2Low_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The state must be a ChangeInfo, or the cast throws before any lookup.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // Argument order is alarm 2's low, sensor type, alarm 2's type, reset raw,
                    // calibration word, flag, alarm 1's low, context.
                    var result = _dependencyImplementationCore.Update_Alarm2Low_Value_Online(referencingparameters.GetParameterValue<float>("Alarm2Low"), 
                                                                                   (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), 
                                                                                   (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"),
                                                                                   referencingparameters.GetParameterValue<uint>("Alarm2ResetRaw"),
                                                                                   referencingparameters.GetParameterValue<uint>("CalData"),
                                                                                   referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"),
                                                                                   referencingparameters.GetParameterValue<float>("Alarm1Low"),
                                                                                   ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // Alarm 2's low threshold changes only if the core returns a value.
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }
            /// <summary>
            /// The counterpart of the online callback that uses no raw words, with the
            /// shared-settings flag and alarm 1's low value still passed.
            /// </summary>
            public virtual void Update_Alarm2Low_Value_Offline(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The wrapper is disposed after the conditional write.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    var result = _dependencyImplementationCore.Update_Alarm2Low_Value_Offline(
                        referencingparameters.GetParameterValue<float>("Alarm2Low"),
                        (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"),
                        (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"),
                        referencingparameters.GetParameterValue<bool>("Alarm2SameAsAlarm1"),
                        referencingparameters.GetParameterValue<float>("Alarm1Low"),
                        ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }

            /// <summary>
            /// Lower limit for alarm 2's low threshold, from the sensor type.
            /// </summary>
            public virtual void Update_Alarm2Low_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2Low_MinimumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to MinimumValue only.
                    targetparameter.SetProperty(PropertyId.MinimumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Upper limit for alarm 2's low threshold, from the sensor type.
            /// </summary>
            public virtual void Update_Alarm2Low_MaximumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_Alarm2Low_MaximumValue((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to MaximumValue only.
                    targetparameter.SetProperty(PropertyId.MaximumValue, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Unit of the measured input value, chosen from the sensor type, the same input used
            /// for every alarm threshold unit.
            /// </summary>
            public virtual void Update_InputValue_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_InputValue_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Written to Unit.
                    targetparameter.SetProperty(PropertyId.Unit, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Display format of the measured input value, chosen from the sensor type.
            /// </summary>
            public virtual void Update_InputValue_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                var result = _dependencyImplementationCore.Update_InputValue_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
                
                if (result.ContainsValue)
                {
                    // Stored in DisplayFormat as returned.
                    targetparameter.SetProperty(PropertyId.DisplayFormat, result.Value);
                    
                    if(targetparameter.HasProperty(PropertyId.IsModified))
                        targetparameter.SetProperty(PropertyId.IsModified, false);
                }
            }

            /// <summary>
            /// Computes the input value from RawInputValue and CalData, both read as uints,
            /// together with the sensor type. This uses the same CalData word that the online
            /// threshold callbacks read.
            /// </summary>
            public virtual void Update_InputValue_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The state must be a ChangeInfo. The wrapper stays open across the write.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // Argument order is raw input, sensor type, calibration word, context. The two
                    // uints are separated by the enum, so swapping them would not compile.
                    var result = _dependencyImplementationCore.Update_InputValue_Value(referencingparameters.GetParameterValue<uint>("RawInputValue"), 
                                               (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"),
                                               referencingparameters.GetParameterValue<uint>("CalData"),
                                               ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // The measured value is replaced only when the core returns a value.
                        // Otherwise the last value stays displayed.
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }


            /// <summary>
            /// Derives the Alarm2SameAsAlarm1 flag's value from all nine alarm 1/alarm 2 setting
            /// pairs: type, reset type, output type, trip delay, reset delay, low, high, trip and
            /// hysteresis. This passes eighteen values plus the context. A change to any one of
            /// these settings feeds the same full comparison set to the core.
            /// </summary>
            public virtual void Update_Alarm2SameAsAlarm1_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
            {
                // The state must be a ChangeInfo. The wrapper covers the eighteen lookups, the
                // core call and the write.
                using (var ciw = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
                {
                    // Each pair is passed as alarm 1 then alarm 2. Within each enum, byte and
                    // float group the two arguments share a type, so reversing a pair would
                    // compile but swap the roles the core gives them.
                    var result = _dependencyImplementationCore.Update_Alarm2SameAsAlarm1_Value((AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm1Type"),
                                                                                   (AlarmTypes)referencingparameters.GetParameterValue<int>("Alarm2Type"),
                                                                                   (AlarmResetTypes)referencingparameters.GetParameterValue<int>("Alarm1ResetType"),
                                                                                   (AlarmResetTypes)referencingparameters.GetParameterValue<int>("Alarm2ResetType"),
                                                                                   (AlarmOutputTypes)referencingparameters.GetParameterValue<int>("Alarm1OutputType"),
                                                                                   (AlarmOutputTypes)referencingparameters.GetParameterValue<int>("Alarm2OutputType"),
                                                                                   referencingparameters.GetParameterValue<byte>("Alarm1TripDelay"),
                                                                                   referencingparameters.GetParameterValue<byte>("Alarm2TripDelay"),
                                                                                   referencingparameters.GetParameterValue<byte>("Alarm1ResetDelay"),
                                                                                   referencingparameters.GetParameterValue<byte>("Alarm2ResetDelay"),
                                                                                   referencingparameters.GetParameterValue<float>("Alarm1Low"),
                                                                                   referencingparameters.GetParameterValue<float>("Alarm2Low"),
                                                                                   referencingparameters.GetParameterValue<float>("Alarm1High"),
                                                                                   referencingparameters.GetParameterValue<float>("Alarm2High"),
                                                                                   referencingparameters.GetParameterValue<float>("Alarm1Trip"),
                                                                                   referencingparameters.GetParameterValue<float>("Alarm2Trip"),
                                                                                   referencingparameters.GetParameterValue<float>("Alarm1Hysteresis"),
                                                                                   referencingparameters.GetParameterValue<float>("Alarm2Hysteresis"),
                                                                                   ciw.ChangeInfo);
                
                    if (result.ContainsValue)
                    {
                        // Writes the derived flag into the target's Value. Several callbacks above
                        // read this flag as a bool.
                        targetparameter.SetProperty(PropertyId.Value, result.Value);
                    
                        // As everywhere in this class, IsModified is reset only after a successful
                        // write and only when the target has that property.
                        if(targetparameter.HasProperty(PropertyId.IsModified))
                            targetparameter.SetProperty(PropertyId.IsModified, false);
                    }
                }
            }
        #endregion Dependencies

        #endregion Public methods

    }
}
