/*
 * Keeps a byte value for an online parameter, with distinct values, display and edit format
 * strings, and an inclusive minimum and maximum. SetValue converts its argument with
 * Convert.ToByte and rethrows any conversion failure as an ArgumentException, keeping the original
 * as the inner exception. ValidateInternal compares a value with the stored bounds. It then marks
 * the parameter valid, or invalid with an out-of-range resource token that carries both bounds.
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
	public class ByteOnlineParameter : OnlineValueParameter<byte>
	{
		#region Properties

		public IEnumerable<DistinctValue<byte>> DistinctValues
		{
			get { return GetInternalValue<ReadOnlyCollection<DistinctValue<byte>>>(PropertyIds.DistinctValues); }
			set { SetInternalValue(PropertyIds.DistinctValues, new ReadOnlyCollection<DistinctValue<byte>>(value.ToList())); }
		}

		public string DisplayFormat
		{
			get { return GetInternalValue<string>(PropertyIds.DisplayFormat); }
			// The formats are stored through SetValueByConstant, while the range bounds below use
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

		/// <summary>
		/// Convert.ToByte accepts any numeric type or numeric string that fits in 0 to 255. Null
		/// converts to 0, 2.5 rounds to even as 2, and 300 raises OverflowException, which is
		/// wrapped below.
		/// </summary>
		public override void SetValue(object value)
		{
			try
			{
				Value = System.Convert.ToByte(value);
			}
			catch (System.Exception ex)
			{
				throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ExceptionTexts.SetValue_Value_InvalidType, value, typeof(byte)), "value", ex);
			}
		}

		#endregion Methods

		public static readonly string ParameterTypeId = "ByteOnlineType";

		public ByteOnlineParameter(ValueSource valueSource)
			: base(valueSource)
		{ }

		#region Range Members

		public byte MaximumValue
		{
			get { return GetInternalValue<byte>(PropertyIds.MaximumValue); }
			set { SetInternalValue(PropertyIds.MaximumValue, value); }
		}

		public byte MinimumValue
		{
			get { return GetInternalValue<byte>(PropertyIds.MinimumValue); }
			set { SetInternalValue(PropertyIds.MinimumValue, value); }
		}

		/// <summary>
		/// Both bounds are checked before either one is written, so a rejected pair leaves the old
		/// bounds unchanged. Equal bounds are allowed: 5,5 admits only 5, while 10,5 throws.
		/// Assigning MinimumValue or MaximumValue directly skips this check.
		/// </summary>
		public void SetValueRange(byte minimumValue, byte maximumValue)
		{
			if (System.Collections.Generic.Comparer<byte>.Default.Compare(minimumValue, maximumValue) > 0)
			{
				throw new System.ArgumentException("minimumValue can't be greater than maximumValue.");
			}

			MinimumValue = minimumValue;
			MaximumValue = maximumValue;
		}

		#endregion

		#region OnlineValueParameter Members

		/// <summary>
		/// Both bounds are inclusive: with a range of 10 to 20, the values 10 and 20 are valid and
		/// 21 is invalid. The bounds are read through their properties on every call, so a change
		/// to them applies to the next validation.
		/// </summary>
		protected override void ValidateInternal(byte value)
		{
			var comparer = System.Collections.Generic.Comparer<byte>.Default;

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
