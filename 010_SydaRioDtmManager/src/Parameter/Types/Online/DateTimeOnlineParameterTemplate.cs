/*
 * Declares the properties of a DateTime online parameter: base properties first, then value,
 * default value and range bounds typed by a nested DateTime helper, distinct values, and string
 * formats. The helper rejects anything that is not a DateTime and gives DateTime.MinValue as the
 * default value.
 */
using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	public class DateTimeOnlineParameterTemplate : OnlineParameterTemplateBase<DateTimeOnlineParameter>
	{
		public DateTimeOnlineParameterTemplate()
			: base(DateTimeOnlineParameter.ParameterTypeId)
		{ }

		protected override void CreateProperties()
		{
			base.CreateProperties();

			AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new DateTimeType(), null);
			AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new DateTimeType(), null);
			AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
			// The bounds share the DateTime helper with the value, so they pass the same Validate
			// check and have the same default.
			AddProperty(PropertyIds.MaximumValue, null, StorageClass.Dynamic, new DateTimeType(), null);
			AddProperty(PropertyIds.MinimumValue, null, StorageClass.Dynamic, new DateTimeType(), null);
			AddProperty(PropertyIds.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
			AddProperty(PropertyIds.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
		}

		internal class DateTimeType : TypeInfoBase
		{
			/// <summary>
			/// Any value that is not a boxed DateTime throws ArgumentException, null included,
			/// because the is test fails for null.
			/// </summary>
			public override void Validate(object value, object constraints)
			{
				if (!(value is DateTime))
				{
					throw new ArgumentException("value must be null or a DateTime.");
				}
			}

			public override void WriteValueToStream(object value, System.IO.Stream outStream)
			{
				throw new NotImplementedException();
			}

			public override object ReadValueFromStream(System.IO.Stream inStream)
			{
				throw new NotImplementedException();
			}

			/// <summary>
			/// The constraints argument is ignored, and the default is always DateTime.MinValue.
			/// </summary>
			public override object GetDefaultValue(object constraints)
			{
				return DateTime.MinValue;
			}
		}
	}
}
