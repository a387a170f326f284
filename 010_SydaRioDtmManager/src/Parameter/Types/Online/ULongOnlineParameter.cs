namespace SydaRio.DtmManager.Parameter.Types.Online
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using SydaRio.DtmManager.Globalization;
	using SydaRio.DtmManager.Parameter.Model.Core.Common;
	using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
	using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
	using SydaRio.DtmManager.Parameter.Types.Core;
	using SydaRio.DtmManager.Resources;
	
    /// <summary>
    /// Defines the <see cref="ULongOnlineParameter" />
    /// </summary>
    public class ULongOnlineParameter : OnlineValueParameter<ulong>
	{
		/// <summary>
        /// Defines the ParameterTypeId.
        /// </summary>
        public static readonly string ParameterTypeId = "ULongOnlineType";

		/// <summary>
		/// Initializes a new instance of the <see cref="ULongOnlineParameter"/> class.
		/// </summary>
		/// <param name="valueSource">The valueSource<see cref="ValueSource"/></param>
		public ULongOnlineParameter(ValueSource valueSource) : 
				base(valueSource)
		{
		}

		/// <summary>
		/// Gets or sets the DistinctValues.
		/// </summary>
		public IEnumerable<DistinctValue<ulong>> DistinctValues 
		{
			get
			{
				return this.GetInternalValue<ReadOnlyCollection<DistinctValue<ulong>>>((ushort)ValuePropertyId.DistinctValues);
			}
			set
			{
				// The incoming sequence is copied into a list before wrapping, so later changes to
				// the caller's collection do not reach the stored choices; a null value throws
				// here.
				var copyValue = new ReadOnlyCollection<DistinctValue<ulong>>(value.ToList());
				this.SetInternalValue((ushort)ValuePropertyId.DistinctValues, copyValue);
			}
		}

		/// <summary>
		/// Gets or sets the DisplayFormat.
		/// </summary>
		public string DisplayFormat 
		{
			get
			{
				return this.GetInternalValue<string>((ushort)NumericalValuePropertyId.DisplayFormat);
			}
			set
			{
				// Formats go through SetValueByConstant with true, unlike the range and value,
				// which use SetInternalValue directly.
				this.SetValueByConstant((ushort)NumericalValuePropertyId.DisplayFormat, value, true);
			}
		}

		/// <summary>
		/// Gets or sets the EditFormat.
		/// </summary>
		public string EditFormat 
		{
			get
			{
				return this.GetInternalValue<string>((ushort)NumericalValuePropertyId.EditFormat);
			}
			set
			{
				this.SetValueByConstant((ushort)NumericalValuePropertyId.EditFormat, value, true);
			}
		}

		/// <summary>
		/// Method GetValue
		/// </summary>
		/// <returns>The <see cref="object"/></returns>
		public override object GetValue()
		{
			return this.Value;
		}

		/// <summary>
		/// Method SetValue
		/// </summary>
		/// <param name="value">The value<see cref="object"/></param>
		public override void SetValue(object value)
		{
			try
			{
				// Convert.ToUInt64 accepts any convertible input, so a string such as "42" or a
				// negative int both reach this call; failures, including overflow, are rethrown as
				// ArgumentException with the original as inner exception.
				this.Value = Convert.ToUInt64(value);
			}
			catch (Exception ex)
			{
				throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionTexts.SetValue_Value_InvalidType, value, typeof(ulong)), "value", ex);
			}
		}

		/// <summary>
		/// Gets or sets the MaximumValue.
		/// </summary>
		public ulong MaximumValue 
		{
			get
			{
				return this.GetInternalValue<ulong>((ushort)UIntOnlinePropertyId.MaximumValue);
			}
			set
			{
				this.SetInternalValue((ushort)UIntOnlinePropertyId.MaximumValue, value);
			}
		}

		/// <summary>
		/// Gets or sets the MinimumValue.
		/// </summary>
		public ulong MinimumValue 
		{
			get
			{
				return this.GetInternalValue<ulong>((ushort)UIntOnlinePropertyId.MinimumValue);
			}
			set
			{
				this.SetInternalValue((ushort)UIntOnlinePropertyId.MinimumValue, value);
			}
		}

		/// <summary>
		/// Method SetValueRange
		/// </summary>
		/// <param name="minimumValue">The minimumValue<see cref="ulong"/></param>
		/// <param name="maximumValue">The maximumValue<see cref="ulong"/></param>
		public void SetValueRange(ulong minimumValue, ulong maximumValue)
		{
			// NOTE: Do not throw exception for equality
			if (Comparer<ulong>.Default.Compare(minimumValue, maximumValue) > 0)
			{
				throw new ArgumentException("minimumValue can't be greater than maximumValue.");
			}
			// Minimum is stored before maximum; each setter may trigger validation of Value
			// against a half-updated range in between.
			this.MinimumValue = minimumValue;
			this.MaximumValue = maximumValue;
		}

		/// <summary>
		/// Method ValidateInternal
		/// </summary>
		/// <param name="value">The value<see cref="ulong"/></param>
		protected override void ValidateInternal(ulong value)
		{
			Comparer<ulong> comparer = Comparer<ulong>.Default;

			// Both limits are inclusive: with minimum 10 and maximum 20, both 10 and 20 are valid
			// and 21 is not.
			if (comparer.Compare(value, this.MinimumValue) >= 0
				&& comparer.Compare(value, this.MaximumValue) <= 0)
			{
				this.SetValid();
			}
			else
			{
				this.SetInvalid(new ResourceToken("dtmMANAGER3_Standard_Library", "Validation_ValueOutOfRange", this.MinimumValue, this.MaximumValue));
			}
		}
	}
}
