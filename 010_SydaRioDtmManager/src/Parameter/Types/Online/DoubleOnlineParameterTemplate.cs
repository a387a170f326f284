/*
 * Registers the base properties, then double-typed value, default value and range bounds. It also
 * registers the distinct values list and string-typed display and edit formats. These match the
 * property ids that DoubleOnlineParameter reads and writes.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	public class DoubleOnlineParameterTemplate : OnlineParameterTemplateBase<DoubleOnlineParameter>
	{
		public DoubleOnlineParameterTemplate()
			: base(DoubleOnlineParameter.ParameterTypeId)
		{ }

		protected override void CreateProperties()
		{
			base.CreateProperties();

			AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new DoubleType(), null);

			AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new DoubleType(), null);
			AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new DoubleType(), null);
			AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
			// The bounds use the same DoubleType as the value, so MinimumValue and MaximumValue
			// read back as doubles.
			AddProperty(PropertyIds.MaximumValue, null, StorageClass.Dynamic, new DoubleType(), null);
			AddProperty(PropertyIds.MinimumValue, null, StorageClass.Dynamic, new DoubleType(), null);
			AddProperty(PropertyIds.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
			AddProperty(PropertyIds.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
		}
	}
}
