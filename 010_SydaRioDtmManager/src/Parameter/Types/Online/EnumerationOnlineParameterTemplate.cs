using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	/// <summary>
	/// Template declaring the stored properties of EnumerationOnlineParameter.
	/// </summary>
	public class EnumerationOnlineParameterTemplate : OnlineParameterTemplateBase<EnumerationOnlineParameter>
	{
		public EnumerationOnlineParameterTemplate()
			: base(EnumerationOnlineParameter.ParameterTypeId)
		{ }

		protected override void CreateProperties()
		{
			base.CreateProperties();

			AddProperty(14, null, StorageClass.Dynamic, new IntType(), null);
			AddProperty(18, null, StorageClass.Dynamic, new IntType(), null);
			// Property 17 holds the entries, and is used in place of the allowed values property
			// that the other types use.
			AddProperty(17, null, StorageClass.Dynamic, new EnumerationEntriesType(), null);
		}
	}
}
