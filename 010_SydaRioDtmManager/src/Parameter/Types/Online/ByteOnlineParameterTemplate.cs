using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	/// <summary>
	/// Template declaring the stored properties of ByteOnlineParameter.
	/// </summary>
	public class ByteOnlineParameterTemplate : OnlineParameterTemplateBase<ByteOnlineParameter>
	{
		public ByteOnlineParameterTemplate()
			: base(ByteOnlineParameter.ParameterTypeId)
		{ }

		protected override void CreateProperties()
		{
			base.CreateProperties();

			AddProperty(14, null, StorageClass.Dynamic, new ByteType(), null);

			AddProperty(18, null, StorageClass.Dynamic, new ByteType(), null);
			AddProperty(18, null, StorageClass.Dynamic, new ByteType(), null);
			AddProperty(19, null, StorageClass.Dynamic, new DistinctValuesType(), null);
			// Property 15 is the maximum and property 16 is the minimum, as read by MaximumValue
			// and MinimumValue.
			AddProperty(15, null, StorageClass.Dynamic, new ByteType(), null);
			AddProperty(16, null, StorageClass.Dynamic, new ByteType(), null);
			// Property 6 is the display format and property 22 is the edit format.
			AddProperty(6, null, StorageClass.Dynamic, new StringType(), null);
			AddProperty(22, null, StorageClass.Dynamic, new StringType(), null);
		}
	}
}
