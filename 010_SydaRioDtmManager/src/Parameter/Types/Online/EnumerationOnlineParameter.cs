/*
 * Keeps an enumeration online parameter as an int value plus a list of entries. SelectedEntry maps
 * the current value to an entry by matching its Value. SetValue converts its argument with
 * Convert.ToInt32 and rethrows a failure as an ArgumentException, keeping the original as the
 * inner exception.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	public class EnumerationOnlineParameter : OnlineValueParameter<int>
	{
		#region Properties

		public EnumerationEntry SelectedEntry
		{
			get
			{
				// Value is read once into a local, so the lambda below does not go back to the
				// property for every entry.
				int index = Value;
				// When several entries share the value, the first one wins. When none matches,
				// FirstOrDefault returns the default of EnumerationEntry.
				return Entries.FirstOrDefault(it => it.Value == index);
			}
		}

		public IEnumerable<EnumerationEntry> Entries
		{
			get { return GetInternalValue<ReadOnlyCollection<EnumerationEntry>>(PropertyIds.Entries); }
			set { SetInternalValue(PropertyIds.Entries, new ReadOnlyCollection<EnumerationEntry>(value.ToList())); }
		}

		#endregion Properties

		#region Methods

		public override object GetValue()
		{
			return Value;
		}

		public override void SetValue(object value)
		{
			try
			{
				// Convert.ToInt32 accepts any numeric type or numeric string: null converts to 0,
				// 2.5 rounds to even as 2, and "7" becomes 7. Out-of-range values raise
				// OverflowException, which is wrapped below.
				Value = System.Convert.ToInt32(value);
			}
			catch (System.Exception ex)
			{
				throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ExceptionTexts.SetValue_Value_InvalidType, value, typeof(int)), "value", ex);
			}
		}

		#endregion Methods

		public static readonly string ParameterTypeId = "EnumerationOnlineType";

		public EnumerationOnlineParameter(ValueSource valueSource)
			: base(valueSource)
		{ }
	}
}
