/*
 * Registers the base properties, then value and default value as dynamic bool properties and the
 * distinct values list, giving BoolOnlineParameter the property ids it reads.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	public class BoolOnlineParameterTemplate : OnlineParameterTemplateBase<BoolOnlineParameter>
	{
		public BoolOnlineParameterTemplate()
			: base(BoolOnlineParameter.ParameterTypeId)
		{
		}

		protected override void CreateProperties()
		{
			base.CreateProperties();

			AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new BoolType(), null);
			AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new BoolType(), null);
			AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
		}
	}
}
