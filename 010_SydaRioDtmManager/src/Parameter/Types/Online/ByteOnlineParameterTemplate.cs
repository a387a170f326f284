/*
 * Registers the base properties, then byte-typed value, default value and range bounds. It also
 * registers the distinct values list and string-typed display and edit formats. These match the
 * property ids that ByteOnlineParameter reads and writes.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	public class ByteOnlineParameterTemplate : OnlineParameterTemplateBase<ByteOnlineParameter>
	{
		public ByteOnlineParameterTemplate()
			: base(ByteOnlineParameter.ParameterTypeId)
		{ }

		protected override void CreateProperties()
		{
			base.CreateProperties();

			AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new ByteType(), null);

			AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new ByteType(), null);
			AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new ByteType(), null);
			AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
			// The bounds use the same ByteType as the value, so ValidateInternal compares values
			// of a single type.
			AddProperty(PropertyIds.MaximumValue, null, StorageClass.Dynamic, new ByteType(), null);
			AddProperty(PropertyIds.MinimumValue, null, StorageClass.Dynamic, new ByteType(), null);
			// The format properties hold plain strings, and ByteOnlineParameter reads them back
			// with GetInternalValue<string>.
			AddProperty(PropertyIds.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
			AddProperty(PropertyIds.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
		}
	}
}
