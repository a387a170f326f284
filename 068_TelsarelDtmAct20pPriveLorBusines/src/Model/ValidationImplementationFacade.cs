/*
 * Connects parameter-change callbacks to the validation rules. Each public method looks up the
 * values it needs by name in the referencing parameter list and hands them to the injected core,
 * together with fixed limits or related settings. It then writes the returned verdict and error
 * token onto the target parameter. The facade keeps no state of its own between calls. Methods
 * that compare one value with another, such as a low limit against its high, read both values
 * afresh on each call. Their result therefore reflects whatever the list holds at that moment.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using NP_Parameter = SydaRio.DtmManager.Parameter.Model.Parameters;


namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model
{
    /// <summary>
    /// Validates parameter values and stores the result on the target parameter.
    /// </summary>
    internal class ValidationImplementationFacade : IValidationImplementationFacade
    {

        #region Fields

        /// <summary>
        /// The only state, set once in the constructor. Every Validate method computes its result
        /// through it, so this class holds no checking rules of its own.
        /// </summary>
        private readonly IValidationImplementationCore _validationImplementationCore;

        #endregion

        #region Constructors

        /// <summary>
        /// Receives the core that performs the actual checks. The facade adds only the parameter
        /// lookup and the storing of results around it.
        /// </summary>
        public ValidationImplementationFacade(IValidationImplementationCore validationImplementationCore)
        {
            // Stored as given, with no null check. A missing core surfaces only when a Validate
            // method first calls into it.
            _validationImplementationCore = validationImplementationCore;
        }

        #endregion

        /// <summary>
        /// Every Validate method has this signature, matching the interface. Here
        /// propertychangedinfo and state are accepted but never read, and the result is written to
        /// targetparameter instead of being returned.
        /// </summary>
        public void ValidateDeviceIdTag(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            // Reads the value named DeviceTag as a string and asks the core for a length check
            // with the bounds 0 and 32. Whether the endpoints themselves pass depends on the
            // comparison inside the core.
            ValidationResult validityResult = _validationImplementationCore.ValidateStringLength(
                referencingparameters.GetParameterValue<string>("DeviceTag"), 
                0, 32);

            // The verdict and the error token come from the same result, so the two properties on
            // the target always describe the same check. A later call overwrites both.
            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            // ValidationResult is a struct, so validityResult can never be null here. When the
            // check passes, whatever token the core put in ValidationError is still written,
            // replacing any earlier message.
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// Same shape as the tag check, but it targets the value named UserReference.
        /// </summary>
        public void ValidateUserReference(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters,
            ParameterCore targetparameter, object state)
        {
            // Uses the same 0 and 32 length bounds as the tag check. Changing either limit means
            // editing each method separately.
            ValidationResult validityResult = _validationImplementationCore.ValidateStringLength(
                referencingparameters.GetParameterValue<string>("UserReference"), 
                0, 32);

            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// Besides InputHigh, the core receives the sensor type and the temperature unit, so
        /// changing either can alter the outcome for an unchanged InputHigh. The ints are cast to
        /// the enums as they are; a C# cast does not check that the number names a defined member.
        /// </summary>
        public void ValidateInputHigh(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            // Input H.
            ValidationResult validityResult = _validationImplementationCore.ValidateInputHigh(
                referencingparameters.GetParameterValue<float>("InputHigh"),
                (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"),
                (TemperatureUnits)referencingparameters.GetParameterValue<int>("CJCTemperatureUnit"));

            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// InputLow is judged together with InputHigh, so the list passed in must carry both. If
        /// InputHigh changes, this check sees the new value only when it runs again.
        /// </summary>
        public void ValidateInputLow(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            // Input L.
            ValidationResult validityResult = _validationImplementationCore.ValidateInputLow(
                referencingparameters.GetParameterValue<float>("InputLow"),
                referencingparameters.GetParameterValue<float>("InputHigh"),
                (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"),
                (TemperatureUnits)referencingparameters.GetParameterValue<int>("CJCTemperatureUnit"));

            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// Read as uint with the bounds 1u and 100u, so the value and both bounds share one type
        /// for the generic core method. For example, a stored 150 lies above 100, while 0 lies
        /// below 1.
        /// </summary>
        public void ValidateDampingFactor(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters,
            ParameterCore targetparameter, object state)
        {
            // Damping factor.
            ValidationResult validityResult = _validationImplementationCore.ValidateMinMaxValue(
                referencingparameters.GetParameterValue<uint>("DampingFactor"),
                1u, 100u);

            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// The value actually checked is the one named DecimationADC, read as uint with the bounds
        /// 100 and 2000. A value of 50, for instance, is below the lower bound.
        /// </summary>
        public void ValidateNumberOfSamples(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters,
            ParameterCore targetparameter, object state)
        {
            // Number of Samples
            ValidationResult validityResult = _validationImplementationCore.ValidateMinMaxValue(
                    referencingparameters.GetParameterValue<uint>("DecimationADC"), 100u, 2000u);

            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// Fixed bounds 4.0 and 23.0 are passed with the unit text mA as an extra argument, unlike
        /// the unitless integer checks above.
        /// </summary>
        public void ValidateOutputHigh(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            // Output H.
            ValidationResult validityResult = _validationImplementationCore.ValidateMinMaxValue(
                    referencingparameters.GetParameterValue<float>("OutputHigh"), 4.0f, 23.0f, "mA");

            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// Output low is checked against the current OutputHigh rather than against fixed bounds.
        /// The string OutputLow is the only argument that differs in form from the clamp variant
        /// below, which calls the same core method.
        /// </summary>
        public void ValidateOutputLow(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            // Output L.
            ValidationResult validityResult = _validationImplementationCore.ValidateOutputLow(
                    referencingparameters.GetParameterValue<float>("OutputLow"),
                    referencingparameters.GetParameterValue<float>("OutputHigh"), "OutputLow");

            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// Reuses the 4.0 to 23.0 mA bounds of OutputHigh, so both high values share identical
        /// limits in this facade.
        /// </summary>
        public void ValidateOutputHighClamp(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            // Output H Clamp.
            ValidationResult validityResult = _validationImplementationCore.ValidateMinMaxValue(
                referencingparameters.GetParameterValue<float>("OutputHighClamp"), 4.0f, 23.0f, "mA");

            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// Pairs OutputLowClamp with OutputHighClamp exactly as OutputLow pairs with OutputHigh,
        /// and passes OutputLowClamp as the name string.
        /// </summary>
        public void ValidateOutputLowClamp(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters,
            ParameterCore targetparameter, object state)
        {
            // Output L Clamp.
            ValidationResult validityResult = _validationImplementationCore.ValidateOutputLow(
                referencingparameters.GetParameterValue<float>("OutputLowClamp"),
                referencingparameters.GetParameterValue<float>("OutputHighClamp"), "OutputLowClamp");

            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// The explicit byte type argument makes the literals 0 and 99 byte bounds, matching the
        /// value read. A byte spans 0 to 255, so only values 100 to 255 can exceed the upper bound,
        /// and nothing can fall below 0.
        /// </summary>
        public void ValidateAlarmTripDelay(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters,
            ParameterCore targetparameter, object state)
        {
            // Alarm Trip Delay.
            ValidationResult validityResult = _validationImplementationCore.ValidateMinMaxValue<byte>(
                referencingparameters.GetParameterValue<byte>("AlarmTripDelay"), 0, 99);

            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// Same byte bounds of 0 and 99 as the trip delay. A stored 120, for example, exceeds 99.
        /// </summary>
        public void ValidateAlarmResetDelay(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters,
            ParameterCore targetparameter, object state)
        {
            // Alarm Reset Delay.
            ValidationResult validityResult = _validationImplementationCore.ValidateMinMaxValue<byte>(
                referencingparameters.GetParameterValue<byte>("AlarmResetDelay"), 0, 99);

            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// Alarm trip is judged with both input limits, the alarm type, the sensor type and the
        /// unit. Its outcome can change when any of those five other values changes, not only
        /// AlarmTrip.
        /// </summary>
        public void ValidateAlarmTrip(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            // Alarm Trip.
            ValidationResult validityResult = _validationImplementationCore.ValidateAlarmTrip(
                referencingparameters.GetParameterValue<float>("AlarmTrip"),
                referencingparameters.GetParameterValue<float>("InputHigh"),
                referencingparameters.GetParameterValue<float>("InputLow"),
                (AlarmTypes)referencingparameters.GetParameterValue<int>("AlarmType"),
                (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"),
                (TemperatureUnits)referencingparameters.GetParameterValue<int>("CJCTemperatureUnit"));

            // Both properties are rewritten even when the result matches what the target already
            // holds.
            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// Hysteresis takes everything the trip check takes plus AlarmTrip itself, so seven values
        /// in all are read by name for each call.
        /// </summary>
        public void ValidateAlarmHysteresis(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            // Alarm Hysteresis.
            ValidationResult validityResult = _validationImplementationCore.ValidateAlarmHysteresis(
                referencingparameters.GetParameterValue<float>("AlarmHysteresis"),
                referencingparameters.GetParameterValue<float>("InputHigh"),
                referencingparameters.GetParameterValue<float>("InputLow"),
                referencingparameters.GetParameterValue<float>("AlarmTrip"),
                (AlarmTypes)referencingparameters.GetParameterValue<int>("AlarmType"),
                (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"),
                (TemperatureUnits)referencingparameters.GetParameterValue<int>("CJCTemperatureUnit"));

            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// Unlike the low alarm, the high alarm is not given the input limits. Only its own value,
        /// the alarm type, the sensor type and the unit reach the core.
        /// </summary>
        public void ValidateAlarmHigh(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            // Alarm High.
            ValidationResult validityResult = _validationImplementationCore.ValidateAlarmHigh(
            referencingparameters.GetParameterValue<float>("AlarmHigh"),
            (AlarmTypes)referencingparameters.GetParameterValue<int>("AlarmType"),
            (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"),
            (TemperatureUnits)referencingparameters.GetParameterValue<int>("CJCTemperatureUnit"));

            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// AlarmLow is read with AlarmHigh and both input limits, so the referencing list for this
        /// callback has to contain all seven names used here.
        /// </summary>
        public void ValidateAlarmLow(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            // Alarm Low.
            ValidationResult validityResult = _validationImplementationCore.ValidateAlarmLow(
                referencingparameters.GetParameterValue<float>("AlarmLow"),
                referencingparameters.GetParameterValue<float>("AlarmHigh"),
                referencingparameters.GetParameterValue<float>("InputHigh"),
                referencingparameters.GetParameterValue<float>("InputLow"),
                (AlarmTypes)referencingparameters.GetParameterValue<int>("AlarmType"),
                (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"),
                (TemperatureUnits)referencingparameters.GetParameterValue<int>("CJCTemperatureUnit"));

            // Stores the verdict for the low alarm. An edit to AlarmHigh does not refresh it
            // unless this method runs again.
            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// TransferFunction is read directly as its own type rather than as an int cast to an enum
        /// like the settings above, and the array arrives as float[].
        /// </summary>
        public void ValidateUserDefinedTransferFunctionInputArray(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters,
            ParameterCore targetparameter, object state)
        {
            // User Defined Transfer Function Input array.
            ValidationResult validityResult = _validationImplementationCore.ValidateUserDefinedTransferFunctionInputArray(
                referencingparameters.GetParameterValue<float[]>("UserDefinedTransferFunctionInputArray"),
                referencingparameters.GetParameterValue<TransferFunction>("TransferFunction"));

            // Written from the array check's result, in the same order as every other method.
            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }

        /// <summary>
        /// Mirrors the input array check for the output array, passing the same TransferFunction
        /// setting.
        /// </summary>
        public void ValidateUserDefinedTransferFunctionOutputArray(NP_Parameter.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters,
            ParameterCore targetparameter, object state)
        {
            // User Defined Transfer Function Output array.
            ValidationResult validityResult = _validationImplementationCore.ValidateUserDefinedTransferFunctionOutputArray(
                referencingparameters.GetParameterValue<float[]>("UserDefinedTransferFunctionOutputArray"),
                referencingparameters.GetParameterValue<TransferFunction>("TransferFunction"));

            targetparameter.SetProperty(ParameterProperty.Valid,
                validityResult.IsValid);
            // Last write of the pair. After it, the target carries the verdict for the output
            // array and its error token together.
            targetparameter.SetProperty(ParameterProperty.ValidationErrorMessage,
                validityResult.ValidationError);
        }
    }
}
