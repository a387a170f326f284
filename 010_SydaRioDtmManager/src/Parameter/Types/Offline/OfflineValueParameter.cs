using System;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Types;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    /// <summary>
    /// This is the component internal state of the offline off device parameter with a typed value.
    /// </summary>
    public abstract class OfflineValueParameter : OfflineParameter
    {
        /// <summary>
        /// Gets the value of the parameter.
        /// </summary>
        /// <returns> Curren parameter value. </returns>
        public abstract object GetValue();

        /// <summary>
        /// Set the value of the parameter.
        /// </summary>
        /// <param name="value"> New parameter value. Type must be ok. </param>
        public abstract void SetValue(object value);

        /// <summary>
        /// Apply the default value.
        /// </summary>
        public abstract void ApplyDefaultValue();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="valueSource">
        /// The value source.
        /// </param>
        protected OfflineValueParameter(ValueSource valueSource)
            : base(valueSource)
        {
        }

        /// <summary>
        /// Indicate invalid state and set validation error code.
        /// </summary>
        /// <param name="validationError"> Code of the validation error to report with. </param>
        protected void SetInvalid(ResourceToken validationError)
        {
            // IsValid is set before ValidationError; each setter goes through SetValueByConstant
            // with true, like a user edit.
            IsValid = false;
            ValidationError = validationError;
        }

        /// <summary>
        /// Set the valid state and the validation error code to null.
        /// </summary>
        protected void SetValid()
        {
            IsValid = true;
            // A valid parameter always carries a null ValidationError, which is why it is
            // serialized with the nullable-token writer.
            ValidationError = null;
        }
    }

    /// <summary>
    /// This is the component internal state of the offline device parameter with its specific type.
    /// </summary>
    /// <typeparam name="TValueType"> Token of the parameter type. </typeparam>
    public abstract class OfflineValueParameter<TValueType> : OfflineValueParameter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="valueSource"> Value source of the parameter. </param>
        protected OfflineValueParameter(ValueSource valueSource)
            : base(valueSource)
        {
        }

        /// <summary>
        /// Gets or sets the value of the offline parameter.
        /// </summary>
        public TValueType Value
        {
            get { return GetInternalValue<TValueType>((int) OfflinePropertyId.Value); }
            // Every subclass ReadData assigns Value through this setter, so a restore also goes
            // through SetInternalValue.
            set { SetInternalValue((int) OfflinePropertyId.Value, value); } // will become dirty if changed
        }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        public TValueType DefaultValue
        {
            get { return GetInternalValue<TValueType>((int) OfflinePropertyId.DefaultValue); }
            set { SetInternalValue((int) OfflinePropertyId.DefaultValue, value); } // will become dirty if changed
        }

        /// <summary>
        /// Apply the default value.
        /// </summary>
        public override void ApplyDefaultValue()
        {
            // DefaultValue is only read here; nothing in these types serializes it.
            Value = DefaultValue;
        }

        /// <summary>
        /// Extends the base-class implementation by the specific validation logic for the offline parameter types.
        /// </summary>
        /// <param name="propertyId">
        /// The property ID.
        /// </param>
        protected internal override void ValidateInternal(ushort propertyId)
        {
            // Id 0 validates the value as well as the listed ids, so a call with 0 re-checks the
            // value against its limits.
            base.ValidateInternal(propertyId);

            // Allowed IDs for calling the specalized validation: Value and range properties
            if ((propertyId == 0) || (propertyId == (int)OfflinePropertyId.Value) ||
                (propertyId == (int)OfflinePropertyId.MinimumValue) || (propertyId == (int)OfflinePropertyId.MaximumValue) ||
                (propertyId == (int) OfflinePropertyId.MinimumLength) || (propertyId == (int) OfflinePropertyId.MaximumLength))
            {
                // Always validates the current Value, not an incoming one, so a change to a limit
                // can flip a stored value between valid and invalid.
                ValidateInternal(Value);
            }
        }

        /// <summary>
        /// Override this to implement offline type specific validation.
        /// </summary>
        /// <param name="value"> Value param to validate. </param>
        protected virtual void ValidateInternal(TValueType value)
        {
            // Base implementation does nothing
        }
    }
}
