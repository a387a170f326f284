/*
 * Keeps a byte array as the value of an online parameter, together with its distinct values.
 * SetValue accepts only an actual byte[] and stores it through the base typed Value. Any other
 * type, null included, causes an ArgumentException whose message names the value and byte[].
 * GetValue returns Value as object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	public class BinaryByteArrayOnlineParameter : OnlineValueParameter<byte[]>
	{
		#region Properties

		public IEnumerable<DistinctValue<byte[]>> DistinctValues
		{
			get { return GetInternalValue<ReadOnlyCollection<DistinctValue<byte[]>>>(PropertyIds.DistinctValues); }
			// The sequence is copied into a new list before it is wrapped read-only, so edits to
			// the caller's collection later on do not change the stored list.
			set { SetInternalValue(PropertyIds.DistinctValues, new ReadOnlyCollection<DistinctValue<byte[]>>(value.ToList())); }
		}

		#endregion Properties

		#region Methods

		public override object GetValue()
		{
			return Value;
		}
		
		public override void SetValue(object value)
		{
			// No conversion is attempted here, so a List<byte> holding the same bytes is rejected
			// just like a string.
			if (!(value is byte[]))
			{
				throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ExceptionTexts.SetValue_Value_InvalidType, value, typeof(byte[])), "value");
			}

			Value = (byte[])value;
		}

		#endregion Methods

		public static readonly string ParameterTypeId = "BinaryByteArrayOnlineType";

		public BinaryByteArrayOnlineParameter(ValueSource valueSource)
			: base(valueSource)
		{ }
	}
}
