namespace SydaRio.DtmManager.Parameter.Types.Online
{
	using SydaRio.DtmManager.Globalization;
	using SydaRio.DtmManager.Parameter.Model.Core.Common;
	using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
	using SydaRio.DtmManager.Parameter.Types.Core;

	/// <summary>
	/// Defines the <see cref="OnlineValueParameter" /> 
	/// </summary>
	public abstract class OnlineValueParameter : OnlineParameter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OnlineValueParameter"/> class.
		/// </summary>
		/// <param name="valueSource">The valueSource<see cref="ValueSource"/></param>
		protected OnlineValueParameter(ValueSource valueSource) : 
				base(valueSource)
		{
		}

		/// <summary>
		/// Method GetValue
		/// </summary>
		/// <returns>The <see cref="object"/></returns>
		public abstract object GetValue();

		/// <summary>
		/// Method SetValue
		/// </summary>
		/// <param name="value">The value<see cref="object"/></param>
		public abstract void SetValue(object value);

		/// <summary>
		/// Method ApplyDefaultValue
		/// </summary>
		public abstract void ApplyDefaultValue();
		
		/// <summary>
		/// Method SetInvalid
		/// </summary>
		/// <param name="validationError">The validationError<see cref="ResourceToken"/></param>
		protected void SetInvalid(ResourceToken validationError)
		{
			// IsValid and ValidationError are always set together, so an invalid state always
			// carries the message token and a valid one always clears it.
			this.IsValid = false;
			this.ValidationError = validationError;
		}

		/// <summary>
		/// Method SetValid
		/// </summary>
		protected void SetValid()
		{
			this.IsValid = true;
			this.ValidationError = null;
		}
	}

	/// <summary>
	/// Defines the <see cref="OnlineValueParameter{TValueType}" /> 
	/// </summary>
	/// <typeparam name="TValueType"></typeparam>
	public abstract class OnlineValueParameter<TValueType> : OnlineValueParameter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OnlineValueParameter{TValueType}"/> class.
		/// </summary>
		/// <param name="valueSource">The valueSource<see cref="ValueSource"/></param>
		protected OnlineValueParameter(ValueSource valueSource) : 
				base(valueSource)
		{
		}

		/// <summary>
		/// Gets or sets the Value.
		/// </summary>
		public TValueType Value 
		{
			get
			{
				return this.GetInternalValue<TValueType>((ushort)ValuePropertyId.Value);
			}
			set
			{
				this.SetInternalValue((ushort)ValuePropertyId.Value, value);
			}
		}

		/// <summary>
		/// Gets or sets the DefaultValue.
		/// </summary>
		public TValueType DefaultValue 
		{
			get
			{
				return this.GetInternalValue<TValueType>((ushort)ValuePropertyId.DefaultValue);
			}
			set
			{
				this.SetInternalValue((ushort)ValuePropertyId.DefaultValue, value);
			}
		}

		/// <summary>
		/// Method ApplyDefaultValue
		/// </summary>
		public override void ApplyDefaultValue()
		{
			// Assigning through Value goes through SetInternalValue, so applying the default
			// triggers the same validation as any other value change.
			this.Value = this.DefaultValue;
		}

		/// <summary>
		/// Method ValidateInternal
		/// </summary>
		/// <param name="propertyId">The propertyId<see cref="ushort"/></param>
		protected internal override void ValidateInternal(ushort propertyId)
		{
			// The base validation runs first so its own checks are not skipped when this override
			// handles value-related ids.
			base.ValidateInternal(propertyId);

			// Only changes to the instance, the value or any limit re-check the value; other
			// properties such as formats leave the validity state unchanged.
			switch ((ValuePropertyId)propertyId)
			{
				case ValuePropertyId.InstanceId:
				case ValuePropertyId.Value:
				case ValuePropertyId.MinimumValue:
				case ValuePropertyId.MaximumValue:
				case ValuePropertyId.MinimumExclusive:
				case ValuePropertyId.MaximumExclusive:
					// The current Value is rechecked even when only a limit changed, so narrowing
					// the range can turn a stored value invalid.
					this.ValidateInternal(this.Value);
					break;
			}		
		}

		/// <summary>
		/// Method ValidateInternal
		/// </summary>
		/// <param name="value">The value<see cref="TValueType"/></param>
		protected virtual void ValidateInternal(TValueType value)
		{
		}
	}
}
