/*
 * Keeps a BitArray as the value of an online parameter, plus a list of distinct values held in the
 * property store under the DistinctValues id. SetValue accepts only a BitArray and passes it to
 * the typed Value of the base class. GetValue returns that same property as object.
 * BinaryBitArrayOnlineParameterTemplate registers the properties this class reads and writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	public class BinaryBitArrayOnlineParameter : OnlineValueParameter<BitArray>
	{
		#region Properties

		public IEnumerable<DistinctValue<BitArray>> DistinctValues
		{
			get { return GetInternalValue<ReadOnlyCollection<DistinctValue<BitArray>>>(PropertyIds.DistinctValues); }
			// The incoming sequence is copied into a list and wrapped read-only, so later changes
			// to the caller's collection do not reach the stored value; a null sequence makes
			// ToList throw ArgumentNullException.
			set { SetInternalValue(PropertyIds.DistinctValues, new ReadOnlyCollection<DistinctValue<BitArray>>(value.ToList())); }
		}

		#endregion Properties

		#region Methods

		public override object GetValue()
		{
			return Value;
		}

		public override void SetValue(object value)
		{
			// Null also fails the is test, so it gets the same ArgumentException, whose message is
			// built from the resource text with the value and the expected type.
			if (!(value is BitArray))
			{
				throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ExceptionTexts.SetValue_Value_InvalidType, value, typeof(System.Collections.BitArray)), "value");
			}

			Value = (BitArray)value;
		}

		#endregion Methods

		public static readonly string ParameterTypeId = "BinaryBitArrayOnlineType";

		public BinaryBitArrayOnlineParameter(ValueSource valueSource)
			: base(valueSource)
		{ }
	}
}
