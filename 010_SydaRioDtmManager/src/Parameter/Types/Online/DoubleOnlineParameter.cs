/*
 * Keeps a double value for an online parameter, with distinct values, display and edit formats,
 * and an inclusive minimum and maximum. SetValue accepts only a boxed double and assigns it to the
 * base typed Value. ValidateInternal compares the value with both bounds using the default double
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
	public class DoubleOnlineParameter : OnlineValueParameter<double>
	{
		#region Properties

		public IEnumerable<DistinctValue<double>> DistinctValues
		{
			get { return GetInternalValue<ReadOnlyCollection<DistinctValue<double>>>(PropertyIds.DistinctValues); }
			// The copy into a list makes the stored collection a snapshot that later edits by the
			// caller do not reach.
			set { SetInternalValue(PropertyIds.DistinctValues, new ReadOnlyCollection<DistinctValue<double>>(value.ToList())); }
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
			// The type must match exactly: a boxed int 5 or a float is rejected, not widened, and
			// so is null.
			if (!(value is double))
			{
				throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ExceptionTexts.SetValue_Value_InvalidType, value, typeof(double)), "value");
			}

			Value = (double)value;
		}

		#endregion Methods

		public static readonly string ParameterTypeId = "DoubleOnlineType";

		public DoubleOnlineParameter(ValueSource valueSource)
			: base(valueSource)
		{ }

		#region Range Members

		public double MaximumValue
		{
			get { return GetInternalValue<double>(PropertyIds.MaximumValue); }
			set { SetInternalValue(PropertyIds.MaximumValue, value); }
		}

		public double MinimumValue
		{
			get { return GetInternalValue<double>(PropertyIds.MinimumValue); }
			set { SetInternalValue(PropertyIds.MinimumValue, value); }
		}

		/// <summary>
		/// Comparer&lt;double&gt; treats NaN as smaller than every number, so a NaN minimum with a
		/// maximum of 5 passes this check. A minimum of 5 with a maximum of 1 throws before either
		/// bound changes.
		/// </summary>
		public void SetValueRange(double minimumValue, double maximumValue)
		{
			if (System.Collections.Generic.Comparer<double>.Default.Compare(minimumValue, maximumValue) > 0)
			{
				throw new System.ArgumentException("minimumValue can't be greater than maximumValue.");
			}

			MinimumValue = minimumValue;
			MaximumValue = maximumValue;
		}

		#endregion

		#region OnlineValueParameter Members

		/// <summary>
		/// Bounds are inclusive, so with a range of 0.0 to 10.0 the value 10.0 is valid and 10.5 is
		/// not. Because the comparer orders NaN below all numbers, a NaN value is invalid unless
		/// the minimum is NaN too.
		/// </summary>
		protected override void ValidateInternal(double value)
		{
			var comparer = System.Collections.Generic.Comparer<double>.Default;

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
