/*
 * Routes parameter dependency callbacks to an IDependencyImplementationCore and writes the core's
 * answers back onto a target parameter. Every public method has the same callback signature. It
 * reads current values such as sensor type, temperature unit, alarm type or numeric limits from
 * the referencing parameters by name, casts the integer ones to enums, and calls the core method
 * of the same name. When the returned result carries a value, that value goes into one fixed
 * property of the target (Value, Visible, Unit or DisplayFormat), and UpdateComplete is reset to
 * false if the target has it. The Value methods also wrap the state object and the change notice
 * in a ChangeInfoWrapper around the core call and the write-back. Beyond the core passed to the
 * constructor, the class keeps no state of its own.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model
{
    using Parameter = SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    /// <summary>
    /// This class implements methods of <see cref="IDependencyImplementationFacade"/> interface.
    /// </summary>
    internal class DependencyImplementationFacade : IDependencyImplementationFacade
    {
        /// <summary>
        /// This is the only state the class holds, and every Update method forwards to it, so all
        /// calls share one core instance. Nothing checks it for null, so a null core shows up as a
        /// NullReferenceException on the first Update call rather than at construction.
        /// </summary>
        private readonly IDependencyImplementationCore _dependencyImplementationCore;

        /// <summary>
        /// Initializes a new instance of the <see cref="DependencyImplementationFacade"/> class.
        /// </summary>
        /// <param name="dependencyImplementationCore">The dependency implementation core.</param>
        public DependencyImplementationFacade(IDependencyImplementationCore dependencyImplementationCore)
        {
            // The core is stored as given. The facade neither creates nor disposes it, so its
            // lifetime belongs to whoever constructs the facade.
            _dependencyImplementationCore = dependencyImplementationCore;
        }

        /// <summary>
        /// Updates target parameter's "Value" value.
        /// </summary>
        public virtual void Update_EngineeringUnit_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // state arrives as object and is cast to ChangeInfo here, so a non-null state of any
            // other type throws InvalidCastException before any parameter is read. The using block
            // disposes the wrapper on every exit, including when the core or SetProperty throws,
            // so the wrapper spans both the computation and the write-back.
            using (ChangeInfoWrapper changeInfoWrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                // SensorType and CJCTemperatureUnit are read as int and cast straight to enums. C#
                // does no range check on such casts, so a stored 7 reaches the core as
                // (SignalTypes)7 whether or not that member exists. Arguments are evaluated left
                // to right, so SensorType is read before CJCTemperatureUnit.
                var result = _dependencyImplementationCore.Update_EngineeringUnit_Value((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
					, (TemperatureUnits)referencingparameters.GetParameterValue<int>("CJCTemperatureUnit")
					, changeInfoWrapper.ChangeInfo);

                // An empty result means the core has no new value for this state. The target is
                // then left untouched, including its UpdateComplete flag, so an empty answer never
                // overwrites the previous value.
                if (result.ContainsValue)
                {
                    // result.Value is handed to SetProperty exactly as the core returned it. No
                    // conversion happens in this class, so any type matching between the result
                    // and the Value property is left to the core and to SetProperty.
                    targetparameter.SetProperty((ushort)ParameterProperty.Value, result.Value);
                    // The HasProperty guard means only targets that declare UpdateComplete get it
                    // reset, and targets without it are still updated. The reset happens only
                    // after a new value was actually written.
                    if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                        targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
                }
            }
        }

        /// <summary>
        /// Updates target parameter's "Visible" value.
        /// </summary>
        public virtual void Update_CJCTemperatureUnit_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // Visibility of this target depends on SensorType alone. Unlike the Value methods, no
            // ChangeInfoWrapper is built, so state is never cast and a state of any type is
            // accepted here.
            var result = _dependencyImplementationCore.Update_CJCTemperatureUnit_Visible((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
				);

            // When the core returns no value, the current Visible setting stays as it was.
            if (result.ContainsValue)
            {
                // Only the Visible property is written, so the target's value, unit and format are
                // unaffected by this dependency.
                targetparameter.SetProperty((ushort)ParameterProperty.Visible, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "Visible" value.
        /// </summary>
        public virtual void Update_ThreeWireSensing_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // This follows the same shape as the other SensorType-only visibility rules. The core
            // decides purely from the casted sensor type, so two calls with the same stored
            // SensorType give the core identical input.
            var result = _dependencyImplementationCore.Update_ThreeWireSensing_Visible((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
				);

            if (result.ContainsValue)
            {
                // Writing Visible and then clearing UpdateComplete is the same two-step write-back
                // used by every method in this class.
                targetparameter.SetProperty((ushort)ParameterProperty.Visible, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "EngineeringUnit" value.
        /// </summary>
        public virtual void Update_InputLow_Unit(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The unit depends on two inputs, SensorType and CJCTemperatureUnit, so a change to
            // either referencing parameter can lead to a different Unit on the target.
            var result = _dependencyImplementationCore.Update_InputLow_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), (TemperatureUnits)referencingparameters.GetParameterValue<int>("CJCTemperatureUnit"));

            if (result.ContainsValue)
            {
                // The result goes into the Unit property, even though the summary above speaks of
                // EngineeringUnit.
                targetparameter.SetProperty((ushort)ParameterProperty.Unit, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "DisplayFormat" value.
        /// </summary>
        public virtual void Update_InputLow_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The display format is chosen from SensorType alone, so a change of
            // CJCTemperatureUnit gives the core the same input as before.
            var result = _dependencyImplementationCore.Update_InputLow_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
				);

            if (result.ContainsValue)
            {
                // Only DisplayFormat is written, and the stored Value is not touched, so how a
                // number is shown can change without changing the number itself.
                targetparameter.SetProperty((ushort)ParameterProperty.DisplayFormat, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "Value" value.
        /// </summary>
        public virtual void Update_InputLow_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // As in the other Value methods, the state object must be a ChangeInfo or null, and
            // the wrapper pairs it with the incoming change notice for the duration of the core
            // call.
            using (ChangeInfoWrapper changeInfoWrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                // The target's own current InputLow is passed as a float together with SensorType.
                // This lets the core derive the new value from the existing one, for example
                // keeping or adjusting it when the sensor type changes.
                var result = _dependencyImplementationCore.Update_InputLow_Value(referencingparameters.GetParameterValue<float>("InputLow")
					, (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
					, changeInfoWrapper.ChangeInfo);

                // If the core decides InputLow needs no change, the current value and
                // UpdateComplete are both kept.
                if (result.ContainsValue)
                {
                    // The new InputLow is written before UpdateComplete is cleared, the same order
                    // used by every method here.
                    targetparameter.SetProperty((ushort)ParameterProperty.Value, result.Value);
                    if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                        targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
                }
            }
        }

        /// <summary>
        /// Updates target parameter's "EngineeringUnit" value.
        /// </summary>
        public virtual void Update_InputHigh_Unit(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // This is identical in inputs to the InputLow unit rule, so both limits get their unit
            // from the same SensorType and CJCTemperatureUnit pair.
            var result = _dependencyImplementationCore.Update_InputHigh_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), (TemperatureUnits)referencingparameters.GetParameterValue<int>("CJCTemperatureUnit"));

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.Unit, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "DisplayFormat" value.
        /// </summary>
        public virtual void Update_InputHigh_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The format is chosen from SensorType only, mirroring the InputLow display format
            // rule.
            var result = _dependencyImplementationCore.Update_InputHigh_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
				);

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.DisplayFormat, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "Value" value.
        /// </summary>
        public virtual void Update_InputHigh_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The wrapper is disposed at the end of the block, after the write-back, so it also
            // spans the SetProperty calls below.
            using (ChangeInfoWrapper changeInfoWrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                // The current InputHigh float and SensorType are passed in. Both limit methods
                // take the same argument shape, so the core receives each limit's own value plus
                // the shared sensor type.
                var result = _dependencyImplementationCore.Update_InputHigh_Value(referencingparameters.GetParameterValue<float>("InputHigh")
					, (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
					, changeInfoWrapper.ChangeInfo);

                // An empty result leaves InputHigh exactly as stored.
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty((ushort)ParameterProperty.Value, result.Value);
                    if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                        targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
                }
            }
        }

        /// <summary>
        /// Updates target parameter's "Visible" value.
        /// </summary>
        public virtual void Update_BurnOutAction_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // Burn-out visibility is driven by SensorType alone. The alarm burn-out rule further
            // down also looks at AlarmType.
            var result = _dependencyImplementationCore.Update_BurnOutAction_Visible((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
				);

            if (result.ContainsValue)
            {
                // Only Visible changes, so the stored burn-out setting survives being hidden and
                // shown again.
                targetparameter.SetProperty((ushort)ParameterProperty.Visible, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "EngineeringUnit" value.
        /// </summary>
        public virtual void Update_AlarmTrip_Unit(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The alarm trip unit uses the same SensorType and CJCTemperatureUnit inputs as the
            // input limits, so the trip point is given the unit chosen for the measured signal.
            var result = _dependencyImplementationCore.Update_AlarmTrip_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), (TemperatureUnits)referencingparameters.GetParameterValue<int>("CJCTemperatureUnit"));

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.Unit, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "Visible" value.
        /// </summary>
        public virtual void Update_AlarmTrip_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // This rule is driven by AlarmType, not SensorType, so the trip point's visibility
            // follows the chosen alarm type while its unit and format follow the sensor.
            var result = _dependencyImplementationCore.Update_AlarmTrip_Visible((AlarmTypes)referencingparameters.GetParameterValue<int>("AlarmType")
				);

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.Visible, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "DisplayFormat" value.
        /// </summary>
        public virtual void Update_AlarmTrip_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The format is chosen from SensorType only, so it stays consistent with the unit rule
            // above for the same sensor.
            var result = _dependencyImplementationCore.Update_AlarmTrip_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
				);

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.DisplayFormat, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "Value" value.
        /// </summary>
        public virtual void Update_AlarmTrip_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // A state that is not a ChangeInfo fails here, before any of the five referencing
            // values is read.
            using (ChangeInfoWrapper changeInfoWrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                // Five values are read in this order: AlarmType, AlarmHigh, AlarmLow, AlarmTrip,
                // SensorType. The three floats share one type, so swapping their order would still
                // compile but would feed the core the wrong limits. The order must match the
                // core's parameter list exactly.
                var result = _dependencyImplementationCore.Update_AlarmTrip_Value((AlarmTypes)referencingparameters.GetParameterValue<int>("AlarmType")
					, referencingparameters.GetParameterValue<float>("AlarmHigh")
					, referencingparameters.GetParameterValue<float>("AlarmLow")
					, referencingparameters.GetParameterValue<float>("AlarmTrip")
					, (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
					, changeInfoWrapper.ChangeInfo);

                // If the core finds the current trip value acceptable and returns nothing, no
                // write happens and UpdateComplete stays as it was.
                if (result.ContainsValue)
                {
                    // The trip value is written to Value, and UpdateComplete is cleared right
                    // after if the target has it.
                    targetparameter.SetProperty((ushort)ParameterProperty.Value, result.Value);
                    if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                        targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
                }
            }
        }

        /// <summary>
        /// Updates target parameter's "EngineeringUnit" value.
        /// </summary>
        public virtual void Update_AlarmHysteresis_Unit(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The hysteresis unit comes from SensorType and CJCTemperatureUnit, the same pair that
            // sets the units of the limits and trip point.
            var result = _dependencyImplementationCore.Update_AlarmHysteresis_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), (TemperatureUnits)referencingparameters.GetParameterValue<int>("CJCTemperatureUnit"));

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.Unit, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "Visible" value.
        /// </summary>
        public virtual void Update_AlarmHysteresis_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // Hysteresis visibility follows AlarmType alone.
            var result = _dependencyImplementationCore.Update_AlarmHysteresis_Visible((AlarmTypes)referencingparameters.GetParameterValue<int>("AlarmType")
				);

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.Visible, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "DisplayFormat" value.
        /// </summary>
        public virtual void Update_AlarmHysteresis_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The hysteresis display format depends on SensorType only.
            var result = _dependencyImplementationCore.Update_AlarmHysteresis_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
				);

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.DisplayFormat, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "Value" value.
        /// </summary>
        public virtual void Update_AlarmHysteresis_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The wrapper lives for the core call and the write-back, like in the other Value
            // methods.
            using (ChangeInfoWrapper changeInfoWrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                // Only the current hysteresis and SensorType are passed, with no alarm limits, so
                // this value is derived independently of AlarmHigh, AlarmLow and AlarmTrip.
                var result = _dependencyImplementationCore.Update_AlarmHysteresis_Value(referencingparameters.GetParameterValue<float>("AlarmHysteresis")
					, (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
					, changeInfoWrapper.ChangeInfo);

                // An empty result keeps the stored hysteresis unchanged.
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty((ushort)ParameterProperty.Value, result.Value);
                    if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                        targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
                }
            }
        }

        /// <summary>
        /// Updates target parameter's "EngineeringUnit" value.
        /// </summary>
        public virtual void Update_AlarmHigh_Unit(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The unit comes from the same two enum inputs as every Unit method in this class.
            var result = _dependencyImplementationCore.Update_AlarmHigh_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), (TemperatureUnits)referencingparameters.GetParameterValue<int>("CJCTemperatureUnit"));

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.Unit, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "Visible" value.
        /// </summary>
        public virtual void Update_AlarmHigh_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // AlarmHigh visibility is decided from AlarmType alone.
            var result = _dependencyImplementationCore.Update_AlarmHigh_Visible((AlarmTypes)referencingparameters.GetParameterValue<int>("AlarmType")
				);

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.Visible, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "DisplayFormat" value.
        /// </summary>
        public virtual void Update_AlarmHigh_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The display format follows SensorType.
            var result = _dependencyImplementationCore.Update_AlarmHigh_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
				);

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.DisplayFormat, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "Value" value.
        /// </summary>
        public virtual void Update_AlarmHigh_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The wrapper must enclose the core call, because the core receives the wrapper's
            // ChangeInfo rather than the raw state object.
            using (ChangeInfoWrapper changeInfoWrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                // The read order here is AlarmType, AlarmTrip, AlarmWindow, AlarmHigh, SensorType,
                // which differs from the trip and window rules where AlarmHigh comes before
                // AlarmLow. Each call matches its own core method, so changes must be made per
                // method and not copied across.
                var result = _dependencyImplementationCore.Update_AlarmHigh_Value((AlarmTypes)referencingparameters.GetParameterValue<int>("AlarmType")
					, referencingparameters.GetParameterValue<float>("AlarmTrip")
					, referencingparameters.GetParameterValue<float>("AlarmWindow")
					, referencingparameters.GetParameterValue<float>("AlarmHigh")
					, (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
					, changeInfoWrapper.ChangeInfo);

                // An empty result leaves AlarmHigh and its UpdateComplete flag as they were.
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty((ushort)ParameterProperty.Value, result.Value);
                    if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                        targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
                }
            }
        }

        /// <summary>
        /// Updates target parameter's "EngineeringUnit" value.
        /// </summary>
        public virtual void Update_AlarmLow_Unit(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // This is the same unit rule as for AlarmHigh, so both alarm limits always get their
            // unit from identical inputs.
            var result = _dependencyImplementationCore.Update_AlarmLow_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), (TemperatureUnits)referencingparameters.GetParameterValue<int>("CJCTemperatureUnit"));

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.Unit, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "Visible" value.
        /// </summary>
        public virtual void Update_AlarmLow_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // AlarmLow visibility is decided from AlarmType only.
            var result = _dependencyImplementationCore.Update_AlarmLow_Visible((AlarmTypes)referencingparameters.GetParameterValue<int>("AlarmType")
				);

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.Visible, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "DisplayFormat" value.
        /// </summary>
        public virtual void Update_AlarmLow_DisplayFormat(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The format depends only on SensorType.
            var result = _dependencyImplementationCore.Update_AlarmLow_DisplayFormat((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
				);

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.DisplayFormat, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "Value" value.
        /// </summary>
        public virtual void Update_AlarmLow_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // As elsewhere, a null state is passed on as a null ChangeInfo, while a state of
            // another type throws here.
            using (ChangeInfoWrapper changeInfoWrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                // This mirrors the AlarmHigh rule argument for argument, except that the current
                // AlarmLow takes the place of AlarmHigh. The core therefore sees trip point,
                // window and the limit's own value in that order.
                var result = _dependencyImplementationCore.Update_AlarmLow_Value((AlarmTypes)referencingparameters.GetParameterValue<int>("AlarmType")
					, referencingparameters.GetParameterValue<float>("AlarmTrip")
					, referencingparameters.GetParameterValue<float>("AlarmWindow")
					, referencingparameters.GetParameterValue<float>("AlarmLow")
					, (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
					, changeInfoWrapper.ChangeInfo);

                // An empty result means the stored AlarmLow is kept as is.
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty((ushort)ParameterProperty.Value, result.Value);
                    if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                        targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
                }
            }
        }

        /// <summary>
        /// Updates target parameter's "Value" value.
        /// </summary>
        public virtual void Update_AlarmWindow_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The wrapper spans the core call and the write-back, so it is disposed after
            // SetProperty runs.
            using (ChangeInfoWrapper changeInfoWrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                // AlarmWindow is computed from AlarmType, both alarm limits, the current window
                // and SensorType. This is the reverse dependency of the limit rules, which take
                // the window as an input.
                var result = _dependencyImplementationCore.Update_AlarmWindow_Value((AlarmTypes)referencingparameters.GetParameterValue<int>("AlarmType")
					, referencingparameters.GetParameterValue<float>("AlarmHigh")
					, referencingparameters.GetParameterValue<float>("AlarmLow")
					, referencingparameters.GetParameterValue<float>("AlarmWindow")
					, (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
					, changeInfoWrapper.ChangeInfo);

                // An empty result leaves the window unchanged, and UpdateComplete is not reset.
                if (result.ContainsValue)
                {
                    targetparameter.SetProperty((ushort)ParameterProperty.Value, result.Value);
                    if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                        targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
                }
            }
        }

        /// <summary>
        /// Updates target parameter's "Visible" value.
        /// </summary>
        public virtual void Update_AlarmOutputType_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // Output type visibility depends on AlarmType alone.
            var result = _dependencyImplementationCore.Update_AlarmOutputType_Visible((AlarmTypes)referencingparameters.GetParameterValue<int>("AlarmType")
				);

            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.Visible, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "Visible" value.
        /// </summary>
        public virtual void Update_AlarmBurnoutAction_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // This is the only visibility rule with two inputs. SensorType is read first and
            // AlarmType second, matching the core's parameter order, and a change to either can
            // flip the target's visibility.
            var result = _dependencyImplementationCore.Update_AlarmBurnoutAction_Visible((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType")
					, (AlarmTypes)referencingparameters.GetParameterValue<int>("AlarmType")
					);

            // An empty result leaves Visible unchanged.
            if (result.ContainsValue)
            {
                targetparameter.SetProperty((ushort)ParameterProperty.Visible, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }

        /// <summary>
        /// Updates target parameter's "EngineeringUnit" value.
        /// </summary>
        public virtual void Update_InputValue_Unit(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The unit of the input value is chosen from the same SensorType and
            // CJCTemperatureUnit pair as the limits and alarm values.
            var result = _dependencyImplementationCore.Update_InputValue_Unit((SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), (TemperatureUnits)referencingparameters.GetParameterValue<int>("CJCTemperatureUnit"));

            if (result.ContainsValue)
            {
                // The unit is written to the Unit property, and UpdateComplete is cleared below
                // only if the target declares it.
                targetparameter.SetProperty((ushort)ParameterProperty.Unit, result.Value);
                if (targetparameter.HasProperty((ushort)ParameterProperty.UpdateComplete))
                    targetparameter.SetProperty((ushort)ParameterProperty.UpdateComplete, false);
            }
        }
    }
}
