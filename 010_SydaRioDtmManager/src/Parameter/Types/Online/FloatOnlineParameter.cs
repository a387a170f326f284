/*
 * Keeps a float value for an online parameter, with distinct values, display and edit formats, and
 * an inclusive minimum and maximum. SetValue accepts only a boxed float and assigns it to the base
 * typed Value. ValidateInternal compares the value with both bounds using the default float
 * comparer and marks the parameter valid or invalid. An invalid result carries a resource token
 * that holds the bounds.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	public class FloatOnlineParameter : OnlineValueParameter<float>
	{
		#region Properties

		public IEnumerable<DistinctValue<float>> DistinctValues
		{
			get { return GetInternalValue<ReadOnlyCollection<DistinctValue<float>>>(PropertyIds.DistinctValues); }
			// The incoming sequence is copied into a list, so the stored collection does not
			// follow later changes to the caller's sequence.
			set { SetInternalValue(PropertyIds.DistinctValues, new ReadOnlyCollection<DistinctValue<float>>(value.ToList())); }
		}

		public string DisplayFormat
		{
			get { return GetInternalValue<string>(PropertyIds.DisplayFormat); }
			set { SetValueByConstant(PropertyIds.DisplayFormat, value, true); }
		}

		public string EditFormat
		{
			get { return GetInternalValue<string>(PropertyIds.EditFormat); }
			set { SetValueByConstant(PropertyIds.EditFormat, value, true); }
		}

		#endregion Properties

		#region Methods

		public override object GetValue()
		{
			return Value;
		}

		public override void SetValue(object value)
		{
			// The type must match exactly: a boxed double 1.0 is rejected rather than narrowed,
			// and so are int values and null.
			if (!(value is float))
			{
				throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ExceptionTexts.SetValue_Value_InvalidType, value, typeof(float)), "value");
			}

			Value = (float)value;
		}

		#endregion Methods

		public static readonly string ParameterTypeId = "FloatOnlineType";

		public FloatOnlineParameter(ValueSource valueSource)
			: base(valueSource)
		{ }

		#region Range Members

		public float MaximumValue
		{
			get { return GetInternalValue<float>(PropertyIds.MaximumValue); }
			set { SetInternalValue(PropertyIds.MaximumValue, value); }
		}

		public float MinimumValue
		{
			get { return GetInternalValue<float>(PropertyIds.MinimumValue); }
			set { SetInternalValue(PropertyIds.MinimumValue, value); }
		}

		/// <summary>
		/// Comparer&lt;float&gt; orders NaN below every number, so a NaN minimum passes this check.
		/// A minimum of 3 with a maximum of 2 throws and leaves both bounds unchanged.
		/// </summary>
		public void SetValueRange(float minimumValue, float maximumValue)
		{
			if (System.Collections.Generic.Comparer<float>.Default.Compare(minimumValue, maximumValue) > 0)
			{
				throw new System.ArgumentException("minimumValue can't be greater than maximumValue.");
			}

			MinimumValue = minimumValue;
			MaximumValue = maximumValue;
		}

		#endregion

		#region OnlineValueParameter Members

		/// <summary>
		/// Bounds are inclusive, so with a range of 1 to 5 the values 1 and 5 are valid and 5.1 is
		/// not. Because NaN sorts below all numbers, a NaN value is invalid unless the minimum is
		/// NaN as well.
		/// </summary>
		protected override void ValidateInternal(float value)
		{
			var comparer = System.Collections.Generic.Comparer<float>.Default;

			if ((comparer.Compare(value, MinimumValue) >= 0) && (comparer.Compare(value, MaximumValue) <= 0))
			{
				SetValid();
			}
			else
			{
				SetInvalid(new ResourceToken("dtmMANAGER3_Standard_Library", "Validation_ValueOutOfRange", MinimumValue, MaximumValue));
			}
		}

		#endregion
	}
}
