using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	/// <summary>
	/// Template declaring the stored properties of BoolOnlineParameter.
	/// </summary>
	public class BoolOnlineParameterTemplate : OnlineParameterTemplateBase<BoolOnlineParameter>
	{
		public BoolOnlineParameterTemplate()
			: base(BoolOnlineParameter.ParameterTypeId)
		{
		}

		protected override void CreateProperties()
		{
			base.CreateProperties();

			// Properties 14 and 18 hold bool values, and property 19 holds the allowed values.
			AddProperty(14, null, StorageClass.Dynamic, new BoolType(), null);
			AddProperty(18, null, StorageClass.Dynamic, new BoolType(), null);
			AddProperty(19, null, StorageClass.Dynamic, new DistinctValuesType(), null);
		}
	}
}
