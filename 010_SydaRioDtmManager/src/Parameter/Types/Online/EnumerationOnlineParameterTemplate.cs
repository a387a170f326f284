/*
 * Registers the base properties, then int-typed value and default value, and the entries list that
 * EnumerationOnlineParameter reads to resolve its selected entry. No distinct values, range or
 * format properties are added for this type.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	public class EnumerationOnlineParameterTemplate : OnlineParameterTemplateBase<EnumerationOnlineParameter>
	{
		public EnumerationOnlineParameterTemplate()
			: base(EnumerationOnlineParameter.ParameterTypeId)
		{ }

		protected override void CreateProperties()
		{
			base.CreateProperties();

			AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new IntType(), null);
			AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new IntType(), null);
			// The entries are used in place of the allowed values property
			// that the other types use.
			AddProperty(PropertyIds.Entries, null, StorageClass.Dynamic, new EnumerationEntriesType(), null);
		}
	}
}
