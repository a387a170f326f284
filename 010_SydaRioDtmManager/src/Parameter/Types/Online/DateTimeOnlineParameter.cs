/*
 * Keeps a DateTime value for an online parameter, with distinct values, display and edit formats,
 * and an inclusive minimum and maximum. SetValue accepts only a boxed DateTime and converts
 * nothing, unlike the byte parameter. ValidateInternal compares the value with both bounds and
 * marks the parameter valid or invalid. An invalid result carries a resource token that names the
 * bounds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	public class DateTimeOnlineParameter : OnlineValueParameter<DateTime>
	{
		#region Properties

		public IEnumerable<DistinctValue<DateTime>> DistinctValues
		{
			get { return GetInternalValue<ReadOnlyCollection<DistinctValue<DateTime>>>(PropertyIds.DistinctValues); }
			// The sequence is copied into a list before it is wrapped read-only, so it is a
			// snapshot of the caller's collection.
			set { SetInternalValue(PropertyIds.DistinctValues, new ReadOnlyCollection<DistinctValue<DateTime>>(value.ToList())); }
		}

		public string DisplayFormat
		{
			get { return GetInternalValue<string>(PropertyIds.DisplayFormat); }
			// As with the numeric parameters, the formats go through SetValueByConstant and not
			// SetInternalValue.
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
			// A date string or a tick count is rejected here rather than parsed, and null fails
			// the type test too.
			if (!(value is DateTime))
			{
				throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ExceptionTexts.SetValue_Value_InvalidType, value, typeof(System.DateTime)), "value");
			}

			Value = (DateTime)value;
		}

		#endregion Methods

		public static readonly string ParameterTypeId = "DateTimeOnlineType";

		public DateTimeOnlineParameter(ValueSource valueSource)
			: base(valueSource)
		{ }

		#region Range Members

		public DateTime MaximumValue
		{
			get { return GetInternalValue<DateTime>(PropertyIds.MaximumValue); }
			set { SetInternalValue(PropertyIds.MaximumValue, value); }
		}

		public DateTime MinimumValue
		{
			get { return GetInternalValue<DateTime>(PropertyIds.MinimumValue); }
			set { SetInternalValue(PropertyIds.MinimumValue, value); }
		}

		/// <summary>
		/// Nothing is written when the minimum is later than the maximum, so both old bounds stay
		/// as they were. Equal bounds are accepted and admit exactly that one instant.
		/// </summary>
		public void SetValueRange(DateTime minimumValue, DateTime maximumValue)
		{
			if (System.Collections.Generic.Comparer<DateTime>.Default.Compare(minimumValue, maximumValue) > 0)
			{
				throw new ArgumentException("minimumValue can't be greater than maximumValue.");
			}

			MinimumValue = minimumValue;
			MaximumValue = maximumValue;
		}

		#endregion

		#region OnlineValueParameter Members

		/// <summary>
		/// Comparer&lt;DateTime&gt;.Default compares ticks only and ignores DateTimeKind, so a
		/// local and a UTC value with the same ticks count as equal. The bounds are inclusive. If
		/// both bounds hold DateTime.MinValue, only that instant is valid.
		/// </summary>
		protected override void ValidateInternal(DateTime value)
		{
			var comparer = System.Collections.Generic.Comparer<DateTime>.Default;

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
