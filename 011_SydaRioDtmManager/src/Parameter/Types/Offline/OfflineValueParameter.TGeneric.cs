using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	/// <summary>
	/// Represents an offline parameter whose value type has been resolved.
	/// </summary>
	/// <typeparam name="TValueType"></typeparam>
	public abstract class OfflineValueParameter<TValueType> : OfflineValueParameter
	{
		/// <summary>
		/// Sets or returns the current value of this parameter.
		/// </summary>
		public TValueType Value
		{
			get { return GetInternalValue<TValueType>(PropertyIds.Value); }
			set { SetInternalValue(PropertyIds.Value, value); }
		}

		/// <summary>
		/// Represents this parameter's default value.
		/// </summary>
		public TValueType DefaultValue
		{
			get { return GetInternalValue<TValueType>(PropertyIds.DefaultValue); }
			set { SetInternalValue(PropertyIds.DefaultValue, value); }
		}

		/// <summary>
		/// Applies the default value.
		/// </summary>
		public override void ApplyDefaultValue()
		{
			// The default is applied through the Value setter, so it is stored and checked like
			// any other value.
			Value = DefaultValue;
		}

		#region Validation
		/// <summary>
		/// Validates the validates the value according to the value's property.
		/// </summary>
		/// <param name="propertyId">The value's property identifier.</param>
		protected internal override void ValidateInternal(ushort propertyId)
		{
			// The base checks run first for every property.
			base.ValidateInternal(propertyId);

			switch (propertyId)
			{
				// Value validation
				case 0:
				// Id 0 and the value id check the current value, as do the range and length ids
				// listed below, since a change to a bound can make the value valid or invalid.
				case PropertyIds.Value:

				// Range validation
				case PropertyIds.MaximumValue:
				case PropertyIds.MinimumValue:
				case PropertyIds.MaximumLength:
				case PropertyIds.MinimumLength:
					// Value is passed in its current stored state, so the check is against what is
					// stored, not against a value that is about to be set.
					ValidateInternal(Value);
					break;
			}
		}

		/// <summary>
		/// Validates the value.
		/// </summary>
		/// <param name="value">The value to be validated.</param>
		protected virtual void ValidateInternal(TValueType value)
		{
		}
		#endregion
	}
}
