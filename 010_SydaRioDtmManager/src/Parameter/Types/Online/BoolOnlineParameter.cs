/*
 * Keeps a bool as the value of an online parameter, together with a read-only list of distinct
 * values. SetValue checks the runtime type before it assigns to the base typed Value, and GetValue
 * returns the current Value boxed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	public class BoolOnlineParameter : OnlineValueParameter<bool>
	{
		#region Properties

		public IEnumerable<DistinctValue<bool>> DistinctValues
		{
			get { return GetInternalValue<ReadOnlyCollection<DistinctValue<bool>>>(PropertyIds.DistinctValues); }
			// The list is copied before it is wrapped, so the stored collection cannot be changed
			// through the caller's reference.
			set { SetInternalValue(PropertyIds.DistinctValues, new ReadOnlyCollection<DistinctValue<bool>>(value.ToList())); }
		}

		#endregion Properties

		#region Methods

		public override object GetValue()
		{
			return Value;
		}

		public override void SetValue(object value)
		{
			// Only a boxed bool passes. The string "true" and the integer 1 are rejected instead
			// of being converted, and so is null.
			if (!(value is bool))
			{
				throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ExceptionTexts.SetValue_Value_InvalidType, value, typeof(bool)), "value");
			}

			Value = (bool)value;
		}

		#endregion Methods

		public static readonly string ParameterTypeId = "BoolOnlineType";

		public BoolOnlineParameter(ValueSource valueSource)
			: base(valueSource)
		{ }
	}
}
