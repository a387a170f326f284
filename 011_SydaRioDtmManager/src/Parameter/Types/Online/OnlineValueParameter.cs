using System;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
    /// <summary>
    /// Describes an Online parameter whereas its value is stored internally. That will
    /// result in temporary values being displayed on the GUI which needed to be committed
    /// or rolled back by calling one of the apropriate methods.
    /// </summary>
    /// <remarks>
    /// Since <see cref="OnlineValueParameter{TValueType}"/> don't know about the exact type of the value being
    /// used by the actual parameter instance, the <c>GetValue</c> will return an <c>Object</c> which needs to
    /// be casted to the propper type.
    /// </remarks>
    /// <example>
    /// A moving camera drive needs to be commanded there the camera should go. For this the device provides
    /// an little figure where the client can configure the desired position. Once the desire position has
    /// been configured the client need to send those values to the device by applying it. As long as the
    /// client haven't applied the current value its shown to the user as temporary value until the status
    /// of this value has been updated.
    /// </example>
    public abstract class OnlineValueParameter : OnlineParameter
    {
        #region public abstract object GetValue()

        public abstract object GetValue();
        #endregion
        #region public abstract void SetValue(object value)

        public abstract void SetValue(object value);
        #endregion
        #region public abstract void ApplyDefaultValue()

        /// <summary>
        /// Applies the default value from <c>DefaultValue</c> to <c>Value</c>.
        /// </summary>
        public abstract void ApplyDefaultValue();
        #endregion
        #region protected void SetInvalid(string errorInfo)

        /// <summary>
        /// Helper method to indicate that the validation failed.
        /// </summary>
        /// <param name="errorInfo">Description of the failed validation.</param>
        protected void SetInvalid(string errorInfo)
        {
            // Marks the parameter invalid and stores the message for display.
            IsValid = false;
            ValidationError = errorInfo;
        }
        #endregion
        #region protected void SetValid()

        /// <summary>
        /// Helper method to indicate that the validation was successful.
        /// </summary>
        protected void SetValid()
        {
            IsValid = true;
            // On success the error text is cleared to an empty string, not null.
            ValidationError = String.Empty;
        }
        #endregion
    }

    /// <summary>
    /// Typed base class. It stores Value and DefaultValue in the property store and revalidates
    /// them when a relevant property changes.
    /// </summary>
    public abstract class OnlineValueParameter<TValueType> : OnlineValueParameter
    {
        #region public TValueType Value

        /// <summary>
        /// Gets or sets actual value of this parameter.
        /// </summary>
        /// <value>The value.</value>
        public TValueType Value
        {
            get { return GetInternalValue<TValueType>(OnlineParameterProperties.Value); }
            set { SetInternalValue(OnlineParameterProperties.Value, value); }
        }
        #endregion

        #region public TValueType DefaultValue

        /// <summary>
        /// Gets or sets default value used by this parameter.
        /// </summary>
        /// <remarks>This property is only required in the online domain.</remarks>
        /// <value>The desired value.</value>
        public TValueType DefaultValue
        {
            get { return GetInternalValue<TValueType>(OnlineParameterProperties.DefaultValue); }
            set { SetInternalValue(OnlineParameterProperties.DefaultValue, value); }
        }
        #endregion
        #region public override void ApplyDefaultValue()

        /// <summary>
        /// Applies the default value from <c>DefaultValue</c> to <c>Value</c>.
        /// </summary>
        public override void ApplyDefaultValue()
        {
            // The default value is assigned through the Value setter, so it goes through the same
            // store and validation as any other write.
            Value = DefaultValue;
        }
        #endregion
        #region protected internal override void ValidateInternal(ushort propertyId)

        protected internal override void ValidateInternal(ushort propertyId)
        {
            // The base validation runs first. The typed check below may then override IsValid and
            // ValidationError.
            base.ValidateInternal(propertyId);

            switch (propertyId)
            {
                // A change to the value or to any limit revalidates the current Value. Changes to
                // other properties, such as DistinctValues or DefaultValue, never trigger this
                // check.
                case OnlineParameterProperties.AccessKeys:
                case OnlineParameterProperties.Value:
                case OnlineParameterProperties.MinimumValue:
                case OnlineParameterProperties.MaximumValue:
                case OnlineParameterProperties.MinimumLength:
                case OnlineParameterProperties.MaximumLength:
                    ValidateInternal(Value);
                    break;
            }
        }
        #endregion
        #region protected virtual void ValidateInternal(TValueType value)

        /// <summary>
        /// The default accepts everything and leaves the validity state unchanged. Derived types
        /// override it to set the state.
        /// </summary>
        protected virtual void ValidateInternal(TValueType value)
        {
            // derived classes can do the actual validation.
        }
        #endregion
    }
}
