/*
 * Validation handlers for alarm, potentiometer and text parameters. Each handler reads the values
 * it needs by name from the referencing parameter list and hands them to the injected validation
 * core. It then writes the core's verdict onto the target parameter as two metadata properties:
 * the validity flag first, then the error text. Alarm 1 and alarm 2 use the same core checks and
 * differ only in the parameter names they read. SensorType is one shared parameter for both
 * alarms. The property-change info and state arguments are accepted but never read by any handler.
 */
namespace Telsarel.Dtm.TorteVo.BusinessLogic.Model
{
    using System.Collections.Generic;

    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

    using Telsarel.Dtm.Common.BusinessLogic.Model;
    using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

    /// <summary>
    /// The Validation Implementation Facade class.
    /// </summary>
    internal class ValidationImplementationFacade : IValidationImplementationFacade
    {
        /// <summary>
        /// Core that performs every actual check. This facade only collects inputs and stores
        /// results, so all validation rules live behind this field, which is assigned once in the
        /// constructor.
        /// </summary>
        private readonly IValidationImplementationCore _validationImplementationCore;

        /// <summary>
        /// Stores the core as given with no null check. A null core goes unnoticed here and only
        /// fails when the first handler calls through the field.
        /// </summary>
        public ValidationImplementationFacade(IValidationImplementationCore validationImplementationCore)
        {
            this._validationImplementationCore = validationImplementationCore;
        }

        /// <summary>
        /// Passes Alarm1Low before Alarm1High, the reverse of the order ValidateAlarm1Low uses.
        /// Swapping the order here would make the core compare the wrong bounds. SensorType is read
        /// as an int and cast to SignalTypes, and an enum cast in C# accepts any int: a stored 7
        /// becomes SignalTypes value 7 even if no member has that value.
        /// </summary>
        public virtual void ValidateAlarm1High(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            ValidationResult validationResult = this._validationImplementationCore.ValidateAlarmHigh(referencingparameters.GetParameterValue<float>("Alarm1Low"), referencingparameters.GetParameterValue<float>("Alarm1High"), referencingparameters.GetParameterValue<AlarmTypes>("Alarm1Type"), (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
            // Both properties are written on every call, passing or not, so a new result always
            // replaces the previous flag and error text on the target parameter.
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }

        /// <summary>
        /// Uses the same trip and hysteresis pair as ValidateAlarm1Trip but adds Alarm1ResetType.
        /// This lets the core judge the hysteresis differently depending on how the alarm resets.
        /// </summary>
        public virtual void ValidateAlarm1Hysteresis(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            ValidationResult validationResult = this._validationImplementationCore.ValidateAlarmHysteresis(referencingparameters.GetParameterValue<float>("Alarm1Trip"), referencingparameters.GetParameterValue<float>("Alarm1Hysteresis"), referencingparameters.GetParameterValue<AlarmTypes>("Alarm1Type"), (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), referencingparameters.GetParameterValue<AlarmResetTypes>("Alarm1ResetType"));
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }

        /// <summary>
        /// Mirror of ValidateAlarm1High: the other bound, Alarm1High, comes first and the value
        /// being checked, Alarm1Low, comes second. This keeps the core's compared-against argument
        /// in the leading position.
        /// </summary>
        public virtual void ValidateAlarm1Low(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            ValidationResult validationResult = this._validationImplementationCore.ValidateAlarmLow(referencingparameters.GetParameterValue<float>("Alarm1High"), referencingparameters.GetParameterValue<float>("Alarm1Low"), referencingparameters.GetParameterValue<AlarmTypes>("Alarm1Type"), (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }

        /// <summary>
        /// Same inputs as the hysteresis check minus the reset type. The trip point is validated
        /// against the current hysteresis, so editing either value can change the other's verdict
        /// when both handlers run.
        /// </summary>
        public virtual void ValidateAlarm1Trip(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            ValidationResult validationResult = this._validationImplementationCore.ValidateAlarmTrip(referencingparameters.GetParameterValue<float>("Alarm1Trip"), referencingparameters.GetParameterValue<float>("Alarm1Hysteresis"), referencingparameters.GetParameterValue<AlarmTypes>("Alarm1Type"), (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }

        /// <summary>
        /// Unlike most handlers here this one is not virtual, so a subclass cannot replace it. It
        /// needs only the delay byte, with no alarm type or sensor type involved.
        /// </summary>
        public void ValidateAlarm1TripDelay(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            // The delay is read as a byte, so the core only ever sees values from 0 to 255.
            ValidationResult validationResult = this._validationImplementationCore.ValidateAlarmTripDelay(referencingparameters.GetParameterValue<byte>("Alarm1TripDelay"));
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }

        /// <summary>
        /// Non-virtual like the trip delay handler. The reset type is passed alongside the delay so
        /// the core can treat the delay according to how the alarm resets.
        /// </summary>
        public void ValidateAlarm1ResetDelay(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            ValidationResult validationResult = this._validationImplementationCore.ValidateAlarmResetDelay(
                referencingparameters.GetParameterValue<byte>("Alarm1ResetDelay"),
                referencingparameters.GetParameterValue<AlarmResetTypes>("Alarm1ResetType"));
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }

        /// <summary>
        /// Alarm 2 counterpart of ValidateAlarm1High. It reads Alarm2Low before Alarm2High but uses
        /// the same SensorType as alarm 1, so a sensor type change affects both alarms' checks.
        /// </summary>
        public virtual void ValidateAlarm2High(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            ValidationResult validationResult = this._validationImplementationCore.ValidateAlarmHigh(referencingparameters.GetParameterValue<float>("Alarm2Low"), referencingparameters.GetParameterValue<float>("Alarm2High"), referencingparameters.GetParameterValue<AlarmTypes>("Alarm2Type"), (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }

        /// <summary>
        /// Alarm 2 version of the hysteresis check, taking Alarm2Trip, Alarm2Hysteresis,
        /// Alarm2Type, the shared SensorType and Alarm2ResetType in the same order as for alarm 1.
        /// </summary>
        public virtual void ValidateAlarm2Hysteresis(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            ValidationResult validationResult = this._validationImplementationCore.ValidateAlarmHysteresis(referencingparameters.GetParameterValue<float>("Alarm2Trip"), referencingparameters.GetParameterValue<float>("Alarm2Hysteresis"), referencingparameters.GetParameterValue<AlarmTypes>("Alarm2Type"), (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"), referencingparameters.GetParameterValue<AlarmResetTypes>("Alarm2ResetType"));
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }

        /// <summary>
        /// Alarm 2 version of the low check; Alarm2High leads and Alarm2Low follows, matching the
        /// alarm 1 order.
        /// </summary>
        public virtual void ValidateAlarm2Low(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            ValidationResult validationResult = this._validationImplementationCore.ValidateAlarmLow(referencingparameters.GetParameterValue<float>("Alarm2High"), referencingparameters.GetParameterValue<float>("Alarm2Low"), referencingparameters.GetParameterValue<AlarmTypes>("Alarm2Type"), (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }

        /// <summary>
        /// Alarm 2 version of the trip check, pairing Alarm2Trip with Alarm2Hysteresis under the
        /// alarm 2 type and shared sensor type.
        /// </summary>
        public virtual void ValidateAlarm2Trip(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            ValidationResult validationResult = this._validationImplementationCore.ValidateAlarmTrip(referencingparameters.GetParameterValue<float>("Alarm2Trip"), referencingparameters.GetParameterValue<float>("Alarm2Hysteresis"), referencingparameters.GetParameterValue<AlarmTypes>("Alarm2Type"), (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }

        /// <summary>
        /// Non-virtual alarm 2 trip delay check reading only the Alarm2TripDelay byte.
        /// </summary>
        public void ValidateAlarm2TripDelay(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            ValidationResult validationResult = this._validationImplementationCore.ValidateAlarmTripDelay(
                referencingparameters.GetParameterValue<byte>("Alarm2TripDelay"));
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }

        /// <summary>
        /// Non-virtual alarm 2 reset delay check; passes Alarm2ResetDelay together with
        /// Alarm2ResetType, as the alarm 1 handler does with its own names.
        /// </summary>
        public void ValidateAlarm2ResetDelay(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            ValidationResult validationResult = this._validationImplementationCore.ValidateAlarmResetDelay(
                referencingparameters.GetParameterValue<byte>("Alarm2ResetDelay"),
                referencingparameters.GetParameterValue<AlarmResetTypes>("Alarm2ResetType"));
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }

        /// <summary>
        /// Validates MaxPotValue against the sensor type alone, using the same int-to-SignalTypes
        /// cast as the alarm handlers, so an out-of-range int reaches the core unchanged.
        /// </summary>
        public virtual void ValidateMaxPotValue(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            ValidationResult validationResult = this._validationImplementationCore.ValidateMaxPotValue(referencingparameters.GetParameterValue<float>("MaxPotValue"), (SignalTypes)referencingparameters.GetParameterValue<int>("SensorType"));
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }

        /// <summary>
        /// Delegates to the generic string length check with fixed bounds. Whether 0 and 32 are
        /// inclusive, and how a null tag is treated, is decided inside the core.
        /// </summary>
        public void ValidateDeviceIdTag(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            // Bounds are local constants, so changing them affects only this handler and leaves
            // ValidateUserReference as it is.
            const int MinimumLengthDeviceIdTag = 0;
            const int MaximumLengthDeviceIdTag = 32;

            // Reads the text from the IdTag parameter even though the handler is named for the
            // device id tag. The parameter name string must match exactly for the lookup to find
            // it.
            var validationResult = this._validationImplementationCore.ValidateStringLength(
                referencingparameters.GetParameterValue<string>("IdTag"),
                MinimumLengthDeviceIdTag,
                MaximumLengthDeviceIdTag);

            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }

        /// <summary>
        /// Same length check as the id tag, applied to the UserReference parameter with its own
        /// pair of bounds.
        /// </summary>
        public void ValidateUserReference(SydaRio.DtmManager.Parameter.Model.Parameters.PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state)
        {
            // Kept separate from the id tag constants although both currently allow 0 to 32. This
            // allows one limit to change without the other.
            const int MinimumLengthUserReference = 0;
            const int MaximumLengthUserReference = 32;

            var validationResult = this._validationImplementationCore.ValidateStringLength(
                referencingparameters.GetParameterValue<string>("UserReference"),
                MinimumLengthUserReference,
                MaximumLengthUserReference);

            // As with every handler, the flag is written before the error text, so anything
            // reacting to the Valid property change sees the old error text until the next line
            // runs.
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.Valid, validationResult.IsValid);
            targetparameter.SetProperty((ushort)SPIPMetadata.SPIPParameterMetadataID.ValidationError, validationResult.ValidationError);
        }
    }
}
