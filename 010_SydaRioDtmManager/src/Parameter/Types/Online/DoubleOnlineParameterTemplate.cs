using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	/// <summary>
	/// Template declaring the stored properties of DoubleOnlineParameter.
	/// </summary>
	public class DoubleOnlineParameterTemplate : OnlineParameterTemplateBase<DoubleOnlineParameter>
	{
		public DoubleOnlineParameterTemplate()
			: base(DoubleOnlineParameter.ParameterTypeId)
		{ }

		protected override void CreateProperties()
		{
			base.CreateProperties();

			AddProperty(14, null, StorageClass.Dynamic, new DoubleType(), null);

			AddProperty(18, null, StorageClass.Dynamic, new DoubleType(), null);
			AddProperty(18, null, StorageClass.Dynamic, new DoubleType(), null);
			AddProperty(19, null, StorageClass.Dynamic, new DistinctValuesType(), null);
			// Property 15 is the maximum and property 16 is the minimum; property 6 is the display
			// format and property 22 is the edit format.
			AddProperty(15, null, StorageClass.Dynamic, new DoubleType(), null);
			AddProperty(16, null, StorageClass.Dynamic, new DoubleType(), null);
			AddProperty(6, null, StorageClass.Dynamic, new StringType(), null);
			AddProperty(22, null, StorageClass.Dynamic, new StringType(), null);
		}
	}
}
