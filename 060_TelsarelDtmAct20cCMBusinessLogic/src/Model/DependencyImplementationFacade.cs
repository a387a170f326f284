/*
 * Connects parameter-dependency callbacks to an IDependencyImplementationCore. Each public method
 * reads one or more source values from the referencing parameters by name, converts them to the
 * types the core expects, and asks the core for a result. If that result holds a value, the method
 * writes it into one property of the target parameter. The only state is the core given to the
 * constructor, which all methods share. Methods that derive a Value cast the state argument to
 * ChangeInfo and pair it with the PropertyChangedInfo in a ChangeInfoWrapper, whose ChangeInfo
 * goes to the core; methods that derive a unit, visibility or minimum skip the wrapper and pass
 * only source values. After every successful write, the target's invalid-value flag is cleared if
 * the target has one; an empty result leaves the target untouched.
 */
namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    using System.Collections.Generic;
    
    using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
    using Telsarel.Dtm.Common.BusinessLogic;
    using Telsarel.Dtm.Common.BusinessLogic.Model;
    using SydaRio.DtmManager.Parameter.Model.Parameters;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Globalization;
 
    /// <summary>
    /// This class can be used to implement dependencies between parameters.
    /// It reads the referencing parameters, lets the <see cref="IDependencyImplementationCore"/> compute
    /// the dependent result and writes that result to the target parameter.
    /// </summary>
    internal class DependencyImplementationFacade : Telsarel.Dtm.Act20cCM.BusinessLogic.Model.IDependencyImplementationFacade
    {
        /// <summary>
        /// Property id of the value.
        /// </summary>
        private const ushort PropertyValue = 14;

        /// <summary>
        /// Property id of the invalid value flag.
        /// </summary>
        private const ushort PropertyInvalidValue = 7;

        /// <summary>
        /// Property id of the unit.
        /// </summary>
        private const ushort PropertyRealUnit = 5;

        /// <summary>
        /// Property id of the visibility.
        /// </summary>
        private const ushort PropertyVisible = 20;

        /// <summary>
        /// Property id of the minimum value.
        /// </summary>
        private const ushort PropertyMinValue = 16;

        /// <summary>
        /// The implementation fpr the non-generated dependencies
        /// </summary>
        private readonly IDependencyImplementationCore _dependencyImplementationCore;

        /// <summary>
        /// Initializes a new instance of the <see cref="DependencyImplementationFacade"/> class.
        /// </summary>
        /// <param name="dependencyImplementationCore">The implementation for the the non-generated dependencies</param>
        public DependencyImplementationFacade(IDependencyImplementationCore dependencyImplementationCore)
        {
            // Stores the single collaborator that every method delegates to. The field is readonly
            // and no method reassigns it, so all computation lives in the core and this class only
            // moves values out of and into parameters.
            this._dependencyImplementationCore = dependencyImplementationCore;
        }


        /// <summary>
        /// Derives the out-of-range status target from the packed parameter
        /// NE107PrimDiagStatus01To08, read as uint. The six methods that follow, up to
        /// Update_NE107PrimDiagStatus07DipSwitchChanged_Value, read the same packed value and
        /// differ only in which core method they call, so seven targets hang off one source
        /// parameter.
        /// </summary>
        public virtual void Update_NE107PrimDiagStatus01OutOfRange_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The state argument has to be a ChangeInfo, because any other object makes this cast
            // throw before the core is called. The using block keeps the wrapper alive through the
            // target write and disposes it on exit, even if the core or SetProperty throws.
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                // The core gets the raw packed uint plus the wrapper's ChangeInfo, not the
                // PropertyChangedInfo itself; picking the relevant status out of the packed value
                // is left entirely to the core.
                var resultNE107PrimDiagStatus01OutOfRange_Value = this._dependencyImplementationCore.Update_NE107PrimDiagStatus01OutOfRange_Value(
                    referencingparameters.GetParameterValue<uint>("NE107PrimDiagStatus01To08"),
                    wrapper.ChangeInfo);

                //1. basic datatype
                if (resultNE107PrimDiagStatus01OutOfRange_Value.ContainsValue)
                {
                    // The result is cast to int before storing, so the target's Value holds the
                    // integer form of what the core returned. If ContainsValue is false this whole
                    // block is skipped, and the target keeps both its previous value and its
                    // previous invalid flag.
                    targetparameter.SetProperty(PropertyValue, (int)resultNE107PrimDiagStatus01OutOfRange_Value.Value);

                    // Not every target defines the invalid-value property, so the flag is only
                    // written when HasProperty confirms it exists on this target.
                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        // Cleared only after the new value has been written, so the target is
                        // marked valid once it already holds the derived value.
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Same shape as the out-of-range status method, but it asks the core for the
        /// simulation-active-at-AI status from the same packed NE107PrimDiagStatus01To08 value.
        /// </summary>
        public virtual void Update_NE107PrimDiagStatus02SimulationActiveAtAI_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                // Only the source value and ChangeInfo are passed; targetparameter and
                // targetpropertyid are not handed to the core, so the core cannot tell which
                // target it is feeding except by which method is called.
                var resultNE107PrimDiagStatus02SimulationActiveAtAI_Value = this._dependencyImplementationCore.Update_NE107PrimDiagStatus02SimulationActiveAtAI_Value(
                    referencingparameters.GetParameterValue<uint>("NE107PrimDiagStatus01To08"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultNE107PrimDiagStatus02SimulationActiveAtAI_Value.ContainsValue)
                {
                    // Stored as int, just like the other status targets, so all seven status
                    // targets share the same stored type.
                    targetparameter.SetProperty(PropertyValue, (int)resultNE107PrimDiagStatus02SimulationActiveAtAI_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the simulation-active-at-AO status from the packed status value; apart from the
        /// core method called, it matches the preceding status methods line for line.
        /// </summary>
        public virtual void Update_NE107PrimDiagStatus03SimulationActiveAtAO_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultNE107PrimDiagStatus03SimulationActiveAtAO_Value = this._dependencyImplementationCore.Update_NE107PrimDiagStatus03SimulationActiveAtAO_Value(
                    referencingparameters.GetParameterValue<uint>("NE107PrimDiagStatus01To08"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultNE107PrimDiagStatus03SimulationActiveAtAO_Value.ContainsValue)
                {
                    // Written only when the core produced a value; there is no fallback or default
                    // write in any of these methods.
                    targetparameter.SetProperty(PropertyValue, (int)resultNE107PrimDiagStatus03SimulationActiveAtAO_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the simulation-active-at-relay status from the same packed uint.
        /// </summary>
        public virtual void Update_NE107PrimDiagStatus04SimulationActiveAtRelay_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // A fresh wrapper is built per call, so no change information carries over between
            // invocations of this or any other method.
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultNE107PrimDiagStatus04SimulationActiveAtRelay_Value = this._dependencyImplementationCore.Update_NE107PrimDiagStatus04SimulationActiveAtRelay_Value(
                    referencingparameters.GetParameterValue<uint>("NE107PrimDiagStatus01To08"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultNE107PrimDiagStatus04SimulationActiveAtRelay_Value.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyValue, (int)resultNE107PrimDiagStatus04SimulationActiveAtRelay_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the internal-error status from NE107PrimDiagStatus01To08.
        /// </summary>
        public virtual void Update_NE107PrimDiagStatus05InternalError_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultNE107PrimDiagStatus05InternalError_Value = this._dependencyImplementationCore.Update_NE107PrimDiagStatus05InternalError_Value(
                    referencingparameters.GetParameterValue<uint>("NE107PrimDiagStatus01To08"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultNE107PrimDiagStatus05InternalError_Value.ContainsValue)
                {
                    // The int cast here, as in the other status methods, differs from
                    // Update_NE107PrimDiagSetup01To08_Value, which stores its result without a
                    // cast.
                    targetparameter.SetProperty(PropertyValue, (int)resultNE107PrimDiagStatus05InternalError_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the bus-communication-disturbed status from the packed status value.
        /// </summary>
        public virtual void Update_NE107PrimDiagStatus06BusCommDisturbed_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultNE107PrimDiagStatus06BusCommDisturbed_Value = this._dependencyImplementationCore.Update_NE107PrimDiagStatus06BusCommDisturbed_Value(
                    referencingparameters.GetParameterValue<uint>("NE107PrimDiagStatus01To08"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultNE107PrimDiagStatus06BusCommDisturbed_Value.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyValue, (int)resultNE107PrimDiagStatus06BusCommDisturbed_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Last of the seven status methods; derives the DIP-switch-changed status from the same
        /// packed uint.
        /// </summary>
        public virtual void Update_NE107PrimDiagStatus07DipSwitchChanged_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultNE107PrimDiagStatus07DipSwitchChanged_Value = this._dependencyImplementationCore.Update_NE107PrimDiagStatus07DipSwitchChanged_Value(
                    referencingparameters.GetParameterValue<uint>("NE107PrimDiagStatus01To08"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultNE107PrimDiagStatus07DipSwitchChanged_Value.ContainsValue)
                {
                    // If the core returns an empty result for this status, the target keeps its
                    // old value even though the packed source has changed.
                    targetparameter.SetProperty(PropertyValue, (int)resultNE107PrimDiagStatus07DipSwitchChanged_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// First of seven setup methods that mirror the status methods, but read the packed
        /// NE107PrimDiagSetup01To08 parameter instead. Update_NE107PrimDiagSetup01To08_Value
        /// further down reads parameters with the same seven names and builds the packed value back
        /// from them, so derivation runs both ways between the packed and the individual setup
        /// parameters.
        /// </summary>
        public virtual void Update_NE107PrimDiagSetup01OutOfRange_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                // The packed setup value is read as uint, while the reverse method reads the
                // individual setups as int and casts them to NE107PrimDiagSetup.
                var resultNE107PrimDiagSetup01OutOfRange_Value = this._dependencyImplementationCore.Update_NE107PrimDiagSetup01OutOfRange_Value(
                    referencingparameters.GetParameterValue<uint>("NE107PrimDiagSetup01To08"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultNE107PrimDiagSetup01OutOfRange_Value.ContainsValue)
                {
                    // Stored as int so that the reverse method can read it back with
                    // GetParameterValue<int> and cast it to NE107PrimDiagSetup.
                    targetparameter.SetProperty(PropertyValue, (int)resultNE107PrimDiagSetup01OutOfRange_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the simulation-active-at-AI setup from the packed setup value.
        /// </summary>
        public virtual void Update_NE107PrimDiagSetup02SimulationActiveAtAI_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultNE107PrimDiagSetup02SimulationActiveAtAI_Value = this._dependencyImplementationCore.Update_NE107PrimDiagSetup02SimulationActiveAtAI_Value(
                    referencingparameters.GetParameterValue<uint>("NE107PrimDiagSetup01To08"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultNE107PrimDiagSetup02SimulationActiveAtAI_Value.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyValue, (int)resultNE107PrimDiagSetup02SimulationActiveAtAI_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the simulation-active-at-AO setup from the packed setup value.
        /// </summary>
        public virtual void Update_NE107PrimDiagSetup03SimulationActiveAtAO_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultNE107PrimDiagSetup03SimulationActiveAtAO_Value = this._dependencyImplementationCore.Update_NE107PrimDiagSetup03SimulationActiveAtAO_Value(
                    referencingparameters.GetParameterValue<uint>("NE107PrimDiagSetup01To08"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultNE107PrimDiagSetup03SimulationActiveAtAO_Value.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyValue, (int)resultNE107PrimDiagSetup03SimulationActiveAtAO_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the simulation-active-at-relay setup from the packed setup value.
        /// </summary>
        public virtual void Update_NE107PrimDiagSetup04SimulationActiveAtRelay_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultNE107PrimDiagSetup04SimulationActiveAtRelay_Value = this._dependencyImplementationCore.Update_NE107PrimDiagSetup04SimulationActiveAtRelay_Value(
                    referencingparameters.GetParameterValue<uint>("NE107PrimDiagSetup01To08"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultNE107PrimDiagSetup04SimulationActiveAtRelay_Value.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyValue, (int)resultNE107PrimDiagSetup04SimulationActiveAtRelay_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the internal-error setup from the packed setup value.
        /// </summary>
        public virtual void Update_NE107PrimDiagSetup05InternalError_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultNE107PrimDiagSetup05InternalError_Value = this._dependencyImplementationCore.Update_NE107PrimDiagSetup05InternalError_Value(
                    referencingparameters.GetParameterValue<uint>("NE107PrimDiagSetup01To08"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultNE107PrimDiagSetup05InternalError_Value.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyValue, (int)resultNE107PrimDiagSetup05InternalError_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the bus-communication-disturbed setup from the packed setup value.
        /// </summary>
        public virtual void Update_NE107PrimDiagSetup06BusCommDisturbed_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultNE107PrimDiagSetup06BusCommDisturbed_Value = this._dependencyImplementationCore.Update_NE107PrimDiagSetup06BusCommDisturbed_Value(
                    referencingparameters.GetParameterValue<uint>("NE107PrimDiagSetup01To08"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultNE107PrimDiagSetup06BusCommDisturbed_Value.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyValue, (int)resultNE107PrimDiagSetup06BusCommDisturbed_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the DIP-switch-changed setup from the packed setup value, the last of the seven.
        /// </summary>
        public virtual void Update_NE107PrimDiagSetup07DipSwitchChanged_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultNE107PrimDiagSetup07DipSwitchChanged_Value = this._dependencyImplementationCore.Update_NE107PrimDiagSetup07DipSwitchChanged_Value(
                    referencingparameters.GetParameterValue<uint>("NE107PrimDiagSetup01To08"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultNE107PrimDiagSetup07DipSwitchChanged_Value.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyValue, (int)resultNE107PrimDiagSetup07DipSwitchChanged_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the packed setup value from seven individual setup parameters, the reverse of the
        /// seven methods above. Each is read by name as int and cast to NE107PrimDiagSetup, then
        /// passed to the core in fixed order, 01 out-of-range through 07 DIP-switch-changed,
        /// followed by the ChangeInfo. Swapping two arguments would silently mix up which setup
        /// lands in which part of the packed result.
        /// </summary>
        public virtual void Update_NE107PrimDiagSetup01To08_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                // All seven reads happen before the core runs, so the core sees one snapshot of
                // the individual setups taken within this single call.
                var resultNE107PrimDiagSetup01To08_Value = this._dependencyImplementationCore.Update_NE107PrimDiagSetup01To08_Value(
                    (NE107PrimDiagSetup)referencingparameters.GetParameterValue<int>("NE107PrimDiagSetup01OutOfRange"),
                    (NE107PrimDiagSetup)referencingparameters.GetParameterValue<int>("NE107PrimDiagSetup02SimulationActiveAtAI"),
                    (NE107PrimDiagSetup)referencingparameters.GetParameterValue<int>("NE107PrimDiagSetup03SimulationActiveAtAO"),
                    (NE107PrimDiagSetup)referencingparameters.GetParameterValue<int>("NE107PrimDiagSetup04SimulationActiveAtRelay"),
                    (NE107PrimDiagSetup)referencingparameters.GetParameterValue<int>("NE107PrimDiagSetup05InternalError"),
                    (NE107PrimDiagSetup)referencingparameters.GetParameterValue<int>("NE107PrimDiagSetup06BusCommDisturbed"),
                    (NE107PrimDiagSetup)referencingparameters.GetParameterValue<int>("NE107PrimDiagSetup07DipSwitchChanged"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultNE107PrimDiagSetup01To08_Value.ContainsValue)
                {
                    // Unlike the individual setup methods, the result is stored without an int
                    // cast, in whatever type the core returns.
                    targetparameter.SetProperty(PropertyValue, resultNE107PrimDiagSetup01To08_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the AI state from the AIValue parameter, read as int and passed unconverted,
        /// together with the change information.
        /// </summary>
        public virtual void Update_AIState_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultAIState_Value = this._dependencyImplementationCore.Update_AIState_Value(
                    referencingparameters.GetParameterValue<int>("AIValue"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultAIState_Value.ContainsValue)
                {
                    // The core's result goes straight into the target Value with no cast.
                    targetparameter.SetProperty(PropertyValue, resultAIState_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the AI simulation value from two configuration parameters. Each is read as int
        /// and cast to its enum, AIMeasuringMethods first and AIRanges second, matching the core
        /// method's parameter order.
        /// </summary>
        public virtual void Update_AISimulationValue_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultAISimulationValue_Value = this._dependencyImplementationCore.Update_AISimulationValue_Value(
                    (AIMeasuringMethods)referencingparameters.GetParameterValue<int>("AIMeasuringMethod"),
                    (AIRanges)referencingparameters.GetParameterValue<int>("AIRange"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultAISimulationValue_Value.ContainsValue)
                {
                    // Written with no cast, so the target receives the core's result type as is.
                    targetparameter.SetProperty(PropertyValue, resultAISimulationValue_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the online relay status from the AlarmAndRelayStatus parameter, read as byte.
        /// The four alarm-state methods further down read the same byte and differ only in the core
        /// method they call.
        /// </summary>
        public virtual void Update_RelayStatus_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultRelayStatus_Value_Online = this._dependencyImplementationCore.Update_RelayStatus_Value_Online(
                    referencingparameters.GetParameterValue<byte>("AlarmAndRelayStatus"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultRelayStatus_Value_Online.ContainsValue)
                {
                    // Stored unconverted; the relay status and the alarm states are all derived
                    // from the same byte, so one change to it can affect all five targets.
                    targetparameter.SetProperty(PropertyValue, resultRelayStatus_Value_Online.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the unit of the AO value from AORange. No ChangeInfoWrapper is built and the
        /// state argument is not read, so the core decides the unit from the range alone.
        /// </summary>
        public virtual void Update_AOValue_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The range is read as int and cast to AORanges; the other AO unit and minimum methods
            // read it the same way.
            var resultAOValue_Unit = this._dependencyImplementationCore.Update_AOValue_Unit(
                (AORanges)referencingparameters.GetParameterValue<int>("AORange"));

            // 1. basic datatype
            if (resultAOValue_Unit.ContainsValue)
            {
                // Writes the unit property (PropertyRealUnit) rather than the value, yet the
                // invalid-value flag below is still cleared, so deriving only a unit also marks
                // the target valid.
                targetparameter.SetProperty(PropertyRealUnit, resultAOValue_Unit.Value);

                if (targetparameter.HasProperty(PropertyInvalidValue))
                {
                    targetparameter.SetProperty(PropertyInvalidValue, false);
                }
            }
        }

        /// <summary>
        /// Derives the AO fault behavior from AORange, with change information. AOFaultBehavior is
        /// in turn read by the substitute-value visibility and value methods below.
        /// </summary>
        public virtual void Update_AOFaultBehavior_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultAOFaultBehavior_Value = this._dependencyImplementationCore.Update_AOFaultBehavior_Value(
                    (AORanges)referencingparameters.GetParameterValue<int>("AORange"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultAOFaultBehavior_Value.ContainsValue)
                {
                    // Cast to int before storing, in the same integer form that
                    // Update_AOSubstituteValue_Visible and Update_AOSubstituteValue_Value later
                    // read back with GetParameterValue<int> and cast to AOFaultBehaviors.
                    targetparameter.SetProperty(PropertyValue, (int)resultAOFaultBehavior_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the substitute value's unit from AORange alone, with no change information, in
        /// the same way as Update_AOValue_Unit.
        /// </summary>
        public virtual void Update_AOSubstituteValue_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            var resultAOSubstituteValue_Unit = this._dependencyImplementationCore.Update_AOSubstituteValue_Unit(
                (AORanges)referencingparameters.GetParameterValue<int>("AORange"));

            // 1. basic datatype
            if (resultAOSubstituteValue_Unit.ContainsValue)
            {
                // Sets the unit property only; the substitute value itself is set by
                // Update_AOSubstituteValue_Value.
                targetparameter.SetProperty(PropertyRealUnit, resultAOSubstituteValue_Unit.Value);

                if (targetparameter.HasProperty(PropertyInvalidValue))
                {
                    targetparameter.SetProperty(PropertyInvalidValue, false);
                }
            }
        }

        /// <summary>
        /// Derives whether the substitute value is visible from AOFaultBehavior alone, read as int
        /// and cast to AOFaultBehaviors.
        /// </summary>
        public virtual void Update_AOSubstituteValue_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            var resultAOSubstituteValue_Visible = this._dependencyImplementationCore.Update_AOSubstituteValue_Visible(
                (AOFaultBehaviors)referencingparameters.GetParameterValue<int>("AOFaultBehavior"));

            // 1. basic datatype
            if (resultAOSubstituteValue_Visible.ContainsValue)
            {
                // Writes the visibility property; the target's value is left as it is, and only
                // its invalid flag is reset below.
                targetparameter.SetProperty(PropertyVisible, resultAOSubstituteValue_Visible.Value);

                if (targetparameter.HasProperty(PropertyInvalidValue))
                {
                    targetparameter.SetProperty(PropertyInvalidValue, false);
                }
            }
        }

        /// <summary>
        /// Derives the substitute value from both AORange and AOFaultBehavior, passed in that
        /// order, with change information.
        /// </summary>
        public virtual void Update_AOSubstituteValue_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                // Both inputs are read within this call, so the core sees the fault behavior as it
                // stands in the parameter list at this moment, whether or not
                // Update_AOFaultBehavior_Value has already refreshed it.
                var resultAOSubstituteValue_Value = this._dependencyImplementationCore.Update_AOSubstituteValue_Value(
                    (AORanges)referencingparameters.GetParameterValue<int>("AORange"),
                    (AOFaultBehaviors)referencingparameters.GetParameterValue<int>("AOFaultBehavior"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultAOSubstituteValue_Value.ContainsValue)
                {
                    // Written with no cast, unlike the int-cast fault behavior.
                    targetparameter.SetProperty(PropertyValue, resultAOSubstituteValue_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the substitute value's minimum from AORange alone, without change information.
        /// </summary>
        public virtual void Update_AOSubstituteValue_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            var resultAOSubstituteValue_MinimumValue = this._dependencyImplementationCore.Update_AOSubstituteValue_MinimumValue(
                (AORanges)referencingparameters.GetParameterValue<int>("AORange"));

            // 1. basic datatype
            if (resultAOSubstituteValue_MinimumValue.ContainsValue)
            {
                // Writes the minimum-value property (PropertyMinValue). The current value is not
                // compared with the new minimum here; any such check is left to the parameter or
                // the core.
                targetparameter.SetProperty(PropertyMinValue, resultAOSubstituteValue_MinimumValue.Value);

                if (targetparameter.HasProperty(PropertyInvalidValue))
                {
                    targetparameter.SetProperty(PropertyInvalidValue, false);
                }
            }
        }

        /// <summary>
        /// Derives the AO simulation value's unit from AORange, in the same way as the other AO
        /// unit methods.
        /// </summary>
        public virtual void Update_AOSimulationValue_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            var resultAOSimulationValue_Unit = this._dependencyImplementationCore.Update_AOSimulationValue_Unit(
                (AORanges)referencingparameters.GetParameterValue<int>("AORange"));

            // 1. basic datatype
            if (resultAOSimulationValue_Unit.ContainsValue)
            {
                targetparameter.SetProperty(PropertyRealUnit, resultAOSimulationValue_Unit.Value);

                if (targetparameter.HasProperty(PropertyInvalidValue))
                {
                    targetparameter.SetProperty(PropertyInvalidValue, false);
                }
            }
        }

        /// <summary>
        /// Derives the AO simulation value from AORange, with change information.
        /// </summary>
        public virtual void Update_AOSimulationValue_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultAOSimulationValue_Value = this._dependencyImplementationCore.Update_AOSimulationValue_Value(
                    (AORanges)referencingparameters.GetParameterValue<int>("AORange"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultAOSimulationValue_Value.ContainsValue)
                {
                    // Stored without a cast.
                    targetparameter.SetProperty(PropertyValue, resultAOSimulationValue_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the online high-high alarm state from the AlarmAndRelayStatus byte shared with
        /// the relay status.
        /// </summary>
        public virtual void Update_HighHighAlarmState_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultHighHighAlarmState_Value_Online = this._dependencyImplementationCore.Update_HighHighAlarmState_Value_Online(
                    referencingparameters.GetParameterValue<byte>("AlarmAndRelayStatus"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultHighHighAlarmState_Value_Online.ContainsValue)
                {
                    // Empty results leave the alarm state target as it was, so it can lag behind a
                    // changed status byte if the core returns nothing.
                    targetparameter.SetProperty(PropertyValue, resultHighHighAlarmState_Value_Online.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the high-high alarm level from AIRange, with change information. Its minimum is
        /// set separately, from the measuring method, by
        /// Update_HighHighLimitAlarmLevel_MinimumValue.
        /// </summary>
        public virtual void Update_HighHighLimitAlarmLevel_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultHighHighLimitAlarmLevel_Value = this._dependencyImplementationCore.Update_HighHighLimitAlarmLevel_Value(
                    (AIRanges)referencingparameters.GetParameterValue<int>("AIRange"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultHighHighLimitAlarmLevel_Value.ContainsValue)
                {
                    // Written with no cast.
                    targetparameter.SetProperty(PropertyValue, resultHighHighLimitAlarmLevel_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the high-high level's minimum from AIMeasuringMethod alone, without change
        /// information. The level's value depends on the range while its minimum depends on the
        /// measuring method, so the two come from different source parameters.
        /// </summary>
        public virtual void Update_HighHighLimitAlarmLevel_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            var resultHighHighLimitAlarmLevel_MinimumValue = this._dependencyImplementationCore.Update_HighHighLimitAlarmLevel_MinimumValue(
                (AIMeasuringMethods)referencingparameters.GetParameterValue<int>("AIMeasuringMethod"));

            // 1. basic datatype
            if (resultHighHighLimitAlarmLevel_MinimumValue.ContainsValue)
            {
                // Only the minimum property is written; the current level value is left unchanged
                // here.
                targetparameter.SetProperty(PropertyMinValue, resultHighHighLimitAlarmLevel_MinimumValue.Value);

                if (targetparameter.HasProperty(PropertyInvalidValue))
                {
                    targetparameter.SetProperty(PropertyInvalidValue, false);
                }
            }
        }

        /// <summary>
        /// Derives the online high alarm state from the AlarmAndRelayStatus byte.
        /// </summary>
        public virtual void Update_HighAlarmState_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultHighAlarmState_Value_Online = this._dependencyImplementationCore.Update_HighAlarmState_Value_Online(
                    referencingparameters.GetParameterValue<byte>("AlarmAndRelayStatus"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultHighAlarmState_Value_Online.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyValue, resultHighAlarmState_Value_Online.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the high alarm level from AIRange, with change information.
        /// </summary>
        public virtual void Update_HighLimitAlarmLevel_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultHighLimitAlarmLevel_Value = this._dependencyImplementationCore.Update_HighLimitAlarmLevel_Value(
                    (AIRanges)referencingparameters.GetParameterValue<int>("AIRange"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultHighLimitAlarmLevel_Value.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyValue, resultHighLimitAlarmLevel_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the high level's minimum from AIMeasuringMethod, in the same way as the
        /// high-high minimum method.
        /// </summary>
        public virtual void Update_HighLimitAlarmLevel_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            var resultHighLimitAlarmLevel_MinimumValue = this._dependencyImplementationCore.Update_HighLimitAlarmLevel_MinimumValue(
                (AIMeasuringMethods)referencingparameters.GetParameterValue<int>("AIMeasuringMethod"));

            // 1. basic datatype
            if (resultHighLimitAlarmLevel_MinimumValue.ContainsValue)
            {
                targetparameter.SetProperty(PropertyMinValue, resultHighLimitAlarmLevel_MinimumValue.Value);

                if (targetparameter.HasProperty(PropertyInvalidValue))
                {
                    targetparameter.SetProperty(PropertyInvalidValue, false);
                }
            }
        }

        /// <summary>
        /// Derives the online low alarm state from the AlarmAndRelayStatus byte.
        /// </summary>
        public virtual void Update_LowAlarmState_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultLowAlarmState_Value_Online = this._dependencyImplementationCore.Update_LowAlarmState_Value_Online(
                    referencingparameters.GetParameterValue<byte>("AlarmAndRelayStatus"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultLowAlarmState_Value_Online.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyValue, resultLowAlarmState_Value_Online.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the low alarm level from AIRange, with change information.
        /// </summary>
        public virtual void Update_LowLimitAlarmLevel_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultLowLimitAlarmLevel_Value = this._dependencyImplementationCore.Update_LowLimitAlarmLevel_Value(
                    (AIRanges)referencingparameters.GetParameterValue<int>("AIRange"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultLowLimitAlarmLevel_Value.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyValue, resultLowLimitAlarmLevel_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the low level's minimum from AIMeasuringMethod, without change information.
        /// </summary>
        public virtual void Update_LowLimitAlarmLevel_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            var resultLowLimitAlarmLevel_MinimumValue = this._dependencyImplementationCore.Update_LowLimitAlarmLevel_MinimumValue(
                (AIMeasuringMethods)referencingparameters.GetParameterValue<int>("AIMeasuringMethod"));

            // 1. basic datatype
            if (resultLowLimitAlarmLevel_MinimumValue.ContainsValue)
            {
                targetparameter.SetProperty(PropertyMinValue, resultLowLimitAlarmLevel_MinimumValue.Value);

                if (targetparameter.HasProperty(PropertyInvalidValue))
                {
                    targetparameter.SetProperty(PropertyInvalidValue, false);
                }
            }
        }

        /// <summary>
        /// Derives the online low-low alarm state from the AlarmAndRelayStatus byte; it is the last
        /// of the four alarm states read from that byte.
        /// </summary>
        public virtual void Update_LowLowAlarmState_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultLowLowAlarmState_Value_Online = this._dependencyImplementationCore.Update_LowLowAlarmState_Value_Online(
                    referencingparameters.GetParameterValue<byte>("AlarmAndRelayStatus"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultLowLowAlarmState_Value_Online.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyValue, resultLowLowAlarmState_Value_Online.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the low-low alarm level from AIRange, with change information.
        /// </summary>
        public virtual void Update_LowLowLimitAlarmLevel_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultLowLowLimitAlarmLevel_Value = this._dependencyImplementationCore.Update_LowLowLimitAlarmLevel_Value(
                    (AIRanges)referencingparameters.GetParameterValue<int>("AIRange"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultLowLowLimitAlarmLevel_Value.ContainsValue)
                {
                    targetparameter.SetProperty(PropertyValue, resultLowLowLimitAlarmLevel_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the low-low level's minimum from AIMeasuringMethod, without change information.
        /// </summary>
        public virtual void Update_LowLowLimitAlarmLevel_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            var resultLowLowLimitAlarmLevel_MinimumValue = this._dependencyImplementationCore.Update_LowLowLimitAlarmLevel_MinimumValue(
                (AIMeasuringMethods)referencingparameters.GetParameterValue<int>("AIMeasuringMethod"));

            // 1. basic datatype
            if (resultLowLowLimitAlarmLevel_MinimumValue.ContainsValue)
            {
                targetparameter.SetProperty(PropertyMinValue, resultLowLowLimitAlarmLevel_MinimumValue.Value);

                if (targetparameter.HasProperty(PropertyInvalidValue))
                {
                    targetparameter.SetProperty(PropertyInvalidValue, false);
                }
            }
        }

        /// <summary>
        /// Derives the AI threshold value from AIRange, with change information, following the same
        /// range-to-value pattern as the alarm levels.
        /// </summary>
        public virtual void Update_AIThresholdValue_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            using (var wrapper = new ChangeInfoWrapper((ChangeInfo)state, propertychangedinfo))
            {
                var resultAIThresholdValue_Value = this._dependencyImplementationCore.Update_AIThresholdValue_Value(
                    (AIRanges)referencingparameters.GetParameterValue<int>("AIRange"),
                    wrapper.ChangeInfo);

                // 1. basic datatype
                if (resultAIThresholdValue_Value.ContainsValue)
                {
                    // Stored without a cast.
                    targetparameter.SetProperty(PropertyValue, resultAIThresholdValue_Value.Value);

                    if (targetparameter.HasProperty(PropertyInvalidValue))
                    {
                        targetparameter.SetProperty(PropertyInvalidValue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Derives the threshold's minimum from AIMeasuringMethod, without change information, the
        /// last of the minimum-value methods.
        /// </summary>
        public virtual void Update_AIThresholdValue_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            var resultAIThresholdValue_MinimumValue = this._dependencyImplementationCore.Update_AIThresholdValue_MinimumValue(
                (AIMeasuringMethods)referencingparameters.GetParameterValue<int>("AIMeasuringMethod"));

            // 1. basic datatype
            if (resultAIThresholdValue_MinimumValue.ContainsValue)
            {
                // Writes the minimum property, then the invalid flag below is cleared if present,
                // as in every other method here.
                targetparameter.SetProperty(PropertyMinValue, resultAIThresholdValue_MinimumValue.Value);

                if (targetparameter.HasProperty(PropertyInvalidValue))
                {
                    targetparameter.SetProperty(PropertyInvalidValue, false);
                }
            }
        }

    }
}
