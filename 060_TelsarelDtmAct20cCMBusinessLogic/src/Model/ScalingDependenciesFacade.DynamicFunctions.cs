 /*
  * Converts between raw integer values and scaled values for analog input, analog output,
  * substitute, simulation, percentage and delay parameters. The public callbacks share one
  * signature: each reads values from referencingParameters, writes one result into
  * targetPropertyId of targetParameter, and ignores state. Analog input conversions go through two
  * delegates that the constructor picks by device type. Analog output, percentage and delay
  * conversions call ScalingDependenciesCore directly. Several callbacks inspect
  * propertyChangedInfo so that a change of range, fault behaviour or measuring method is handled
  * differently from a change of the value itself, or not handled at all.
  */
 using System;
using System.Collections.Generic;
using Telsarel.Dtm.Act20cCM.Configuration;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    internal class ScalingDependenciesFacade : IScalingDependenciesFacade
    {
        /// <summary>
        /// Turns an AIRange value and a scaled analog input value into a raw int; it is assigned
        /// once in the constructor for the active device type.
        /// </summary>
        private readonly Func<int, double, int> _calculateRawAnalogInput;
        /// <summary>
        /// Does the reverse of _calculateRawAnalogInput: it takes an AIRange value and a raw int
        /// and returns the scaled double.
        /// </summary>
        private readonly Func<int, int, double> _calculateScaledAnalogInput;

        #region Constructor
        /// <summary>
        /// Binds the input conversion pair to one of three device types; any other id throws
        /// NotSupportedException, so a constructed facade never holds null delegates.
        /// </summary>
        public ScalingDependenciesFacade(Guid activeDeviceType)
        {
            if (activeDeviceType == Constants.Cmt10DeviceTypeId)
            {
                _calculateRawAnalogInput = ScalingDependenciesCore.CalculateRawAnalogInput10A;
                _calculateScaledAnalogInput = ScalingDependenciesCore.CalculateScaledAnalogInput10A;
            }
            else if (activeDeviceType == Constants.Cml10DeviceTypeId)
            {
                _calculateRawAnalogInput = ScalingDependenciesCore.CalculateRawAnalogInputCml10A;
                _calculateScaledAnalogInput = ScalingDependenciesCore.CalculateScaledAnalogInputCml10A;
            }
            else if (activeDeviceType == Constants.Cmt60DeviceTypeId)
            {
                _calculateRawAnalogInput = ScalingDependenciesCore.CalculateRawAnalogInput60A;
                _calculateScaledAnalogInput = ScalingDependenciesCore.CalculateScaledAnalogInput60A;
            }
            else
            {
                throw new NotSupportedException("Unknown device type.");
            }
        }
        #endregion

        #region Output Value Functions
        /// <summary>
        /// Keeps the substitute value's raw number consistent. When AORange or AOFaultBehavior
        /// changed and the fault behaviour is anything but OutputSubstituteValue, the stored raw
        /// Value is checked against the current range and the target property is reset to 0 if it
        /// no longer fits; with OutputSubstituteValue that branch changes nothing. When any other
        /// referenced parameter changed, the raw value is recomputed from the substitute's
        /// ScaledValue for the current range.
        /// </summary>
        public void Update_AOSubstituteValue_Value(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state)
        {
            if (propertyChangedInfo.Parameter.Id.Equals(Constants.AORange) ||
                propertyChangedInfo.Parameter.Id.Equals(Constants.AOFaultBehavior))
            {
                // AOFaultBehavior = SubstituteValue
                if (referencingParameters.GetParameterValue<int>(Constants.AOFaultBehavior) != (int)AOFaultBehaviors.OutputSubstituteValue)
                {
                    // perform 'regular' check otherwise:
                    AORanges range = (AORanges)referencingParameters.GetParameterValue<int>(Constants.AORange);

                    // Example: with range Voltage_2_10V, a stored Value of -7000 is below -6912,
                    // so the target property becomes 0; a Value of -6000 would be left as is.
                    if (ValueIsOutOfRange(targetParameter.GetProperty<int>(Constants.ParameterPropertyIds.Value), range))
                    {
                        targetParameter.SetProperty(targetPropertyId, 0);
                    }
                }
            }
            else
            {
                // The source is the ScaledValue property of AOSubstituteValue looked up by its
                // constant id, not the target's own id.
                AORanges range = (AORanges)referencingParameters.GetParameterValue<int>(Constants.AORange);
                var rawValue = ScalingDependenciesCore.CalculateRawAnalogOutput(range, referencingParameters.GetParameterProperty<double>(Constants.AOSubstituteValue, Constants.ParameterPropertyIds.ScaledValue));
                targetParameter.SetProperty(targetPropertyId, rawValue);
            }
        }

        /// <summary>
        /// Converts the raw AOSubstituteValue into its scaled form for the current AORange, and
        /// does so on every change, including a range change.
        /// </summary>
        public void Update_AOSubstituteValue_ScaledValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state)
        {
            AORanges range = (AORanges)referencingParameters.GetParameterValue<int>(Constants.AORange);
            var scaledValue = ScalingDependenciesCore.CalculateScaledAnalogOutput(range, referencingParameters.GetParameterValue<int>(Constants.AOSubstituteValue));
            targetParameter.SetProperty(targetPropertyId, scaledValue);
        }

        /// <summary>
        /// Percentage and delay conversions have no range dependency: the raw variants read the
        /// target's own ScaledValue, the scaled variants read its int Value, and each converts
        /// through ScalingDependenciesCore.
        /// </summary>
        public void UpdatePercentageRawValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state)
        {
            var rawValue = ScalingDependenciesCore.CalculateRawPercentage(referencingParameters.GetParameterProperty<double>(targetParameter.Id, Constants.ParameterPropertyIds.ScaledValue));
            targetParameter.SetProperty(targetPropertyId, rawValue);
        }

        public void UpdatePercentageScaledValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state)
        {
            var scaledValue = ScalingDependenciesCore.CalculateScaledPercentage(referencingParameters.GetParameterValue<int>(targetParameter.Id));
            targetParameter.SetProperty(targetPropertyId, scaledValue);
        }

        public void UpdateDelayRawValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state)
        {
            var rawValue = ScalingDependenciesCore.CalculateRawDelay(referencingParameters.GetParameterProperty<double>(targetParameter.Id, Constants.ParameterPropertyIds.ScaledValue));
            targetParameter.SetProperty(targetPropertyId, rawValue);
        }

        public void UpdateDelayScaledValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state)
        {
            var scaledValue = ScalingDependenciesCore.CalculateScaledDelay(referencingParameters.GetParameterValue<int>(targetParameter.Id));
            targetParameter.SetProperty(targetPropertyId, scaledValue);
        }

        /// <summary>
        /// Recomputes the raw analog input from the target's own ScaledValue under the current
        /// AIRange, using the device-specific delegate.
        /// </summary>
        public void UpdateInputRangeDependentRawValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state)
        {
            // On a range change the raw value is kept as it is;
            // UpdateInputRangeDependentScaledValue has no such guard, so it recomputes the scaled
            // value from that kept raw value under the new range.
            if (propertyChangedInfo.Parameter.Id.Equals(Constants.AIRange))
            {
                return;
            }

            var currentRange = referencingParameters.GetParameterValue<int>(Constants.AIRange);
            var scaledvalue = referencingParameters.GetParameterProperty<double>(targetParameter.Id, Constants.ParameterPropertyIds.ScaledValue);

            var rawValue = _calculateRawAnalogInput(currentRange, scaledvalue);

            targetParameter.SetProperty(targetPropertyId, rawValue);
        }

        /// <summary>
        /// Scaled direction of the analog input pair; it runs for every change, range changes
        /// included, and always uses the device-specific delegate.
        /// </summary>
        public void UpdateInputRangeDependentScaledValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state)
        {
            var currentRange = referencingParameters.GetParameterValue<int>(Constants.AIRange);
            var rawValue = referencingParameters.GetParameterValue<int>(targetParameter.Id);

            var scaledValue = _calculateScaledAnalogInput(currentRange, rawValue);

            targetParameter.SetProperty(targetPropertyId, scaledValue);
        }

        /// <summary>
        /// Converts the target's raw int Value to its scaled output form with
        /// CalculateScaledAnalogOutput for the current AORange, and writes that scaled result.
        /// </summary>
        public void UpdateOutputRangeDependentScaledValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            var range = referencingparameters.GetParameterValue<int>(Constants.AORange);
            var scaledvalue = referencingparameters.GetParameterValue<int>(targetparameter.Id);
            var rawvalue = ScalingDependenciesCore.CalculateScaledAnalogOutput((AORanges)range, scaledvalue);
            targetparameter.SetProperty(targetpropertyid, rawvalue);
        }

        /// <summary>
        /// Output counterpart of UpdateInputRangeDependentRawValue: a range change leaves the raw
        /// value untouched, and any other change recomputes it from the target's ScaledValue.
        /// </summary>
        public void UpdateOutputRangeDependentRawValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state)
        {
            if (propertyChangedInfo.Parameter.Id.Equals(Constants.AORange))
            {
                return;
            }

            var range = referencingParameters.GetParameterValue<int>(Constants.AORange);
            var scaledvalue = referencingParameters.GetParameterProperty<double>(targetParameter.Id, Constants.ParameterPropertyIds.ScaledValue);

            var rawValue = ScalingDependenciesCore.CalculateRawAnalogOutput((AORanges)range, scaledvalue);

            targetParameter.SetProperty(targetPropertyId, rawValue);
        }

        #endregion
        #region Simulation Functionality

        /// <summary>
        /// Keeps the raw AI simulation value in step with its scaled value, after first handling
        /// two cases that return early.
        /// </summary>
        public void Update_AiSimulationValue_Value(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state)
        {
            if (propertyChangedInfo.Parameter.Id.Equals(Constants.AIRange))
            {
                return;
            }
            // A measuring method change never rescales; it only clears a negative raw value to 0
            // when the method is Single, writing the Value property directly rather than
            // targetPropertyId.
            if (propertyChangedInfo.Parameter.Id.Equals(Constants.AIMeasuringMethod))
            {
                if (referencingParameters.GetParameterValue<int>(Constants.AIMeasuringMethod) ==
                    (int)AIMeasuringMethods.Single && targetParameter.GetValue<int>() < 0)
                {
                    targetParameter.SetProperty(Constants.ParameterPropertyIds.Value, 0);
                }
                return;
            }

            var range = referencingParameters.GetParameterValue<int>(Constants.AIRange);
            var scaledvalue = referencingParameters.GetParameterProperty<double>(targetParameter.Id, Constants.ParameterPropertyIds.ScaledValue);

            var rawvalue = _calculateRawAnalogInput(range, scaledvalue);

            targetParameter.SetProperty(targetPropertyId, rawvalue);
        }

        /// <summary>
        /// AORange is read before branching because both the range-change check and the rescaling
        /// below need it.
        /// </summary>
        public void Update_AoSimulationValue_Value(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state)
        {
            AORanges currentRange = (AORanges)referencingParameters.GetParameterValue<int>(Constants.AORange);
            if (propertyChangedInfo.Parameter.Id.Equals(Constants.AORange))
            {
                double rangeLow, range;
                bool rangeIsBidirectional;
                // Only the bidirectional flag is used here; on a unidirectional range a negative
                // raw simulation value is reset to 0, and the value is not rescaled on a range
                // change.
                ScalingDependenciesCore.GetScalingParameters(currentRange, out rangeLow, out range, out rangeIsBidirectional);

                if (!rangeIsBidirectional && targetParameter.GetValue<int>() < 0)
                {
                    targetParameter.SetProperty(Constants.ParameterPropertyIds.Value, 0);
                }
                return;
            }

            var scaledvalue = referencingParameters.GetParameterProperty<double>(targetParameter.Id, Constants.ParameterPropertyIds.ScaledValue);

            var rawvalue = ScalingDependenciesCore.CalculateRawAnalogOutput(currentRange, scaledvalue);

            targetParameter.SetProperty(targetPropertyId, rawvalue);
        }
        #endregion

        /// <summary>
        /// Holds raw limits per AO range: every listed range shares the upper limit 0x7C33 and
        /// differs only in its lower limit. Both bounds are inclusive, so a value equal to a limit
        /// counts as in range.
        /// </summary>
        private static bool ValueIsOutOfRange(int currentValue, AORanges range)
        {
            switch (range)
            {
                case AORanges.Voltage_0_10V:
                case AORanges.Voltage_0_5V:
                case AORanges.Current_4_20mA:
                case AORanges.Current_0_20mA:
                    return (currentValue < 0) || (currentValue > 0x7C33);
                case AORanges.Voltage_2_10V:
                    return (currentValue < -6912) || (currentValue > 0x7C33);
                case AORanges.Voltage_m10_10V:
                case AORanges.Voltage_m5_5V:
                case AORanges.Current_m20_20mA:
                    return (currentValue < -31795) || (currentValue > 0x7C33);
                case AORanges.Voltage_1_5V:
                    return (currentValue < -5184) || (currentValue > 0x7C33);
            }

            // Any AORanges value not listed above reaches this throw, so a range must be added to
            // the switch before substitute values can be checked against it.
            throw new ArgumentOutOfRangeException("range");
        }
    }
}
