using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	/// <summary>
	/// Represents a template for a LongOfflineParameter.
	/// </summary>
	public class LongOfflineParameterTemplate : OfflineParameterTemplateBase<LongOfflineParameter>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LongOfflineParameterTemplate"/> class.
		/// </summary>
		public LongOfflineParameterTemplate() : base(LongOfflineParameter.ParameterTypeId)
		{
		}

		/// <summary>
		/// Sets the following properties: Value, DefaultValue, DistinctValues, MaximumValue,
		/// MinimumValue, DisplayFormat, EditFormat.
		/// </summary>
		protected override void CreateProperties()
		{
			base.CreateProperties();

			// LongType here matches the Int64 layout used by LongOfflineParameter.
			AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new LongType(), null);
			AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new LongType(), null);
			AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
			AddProperty(PropertyIds.MaximumValue, null, StorageClass.Dynamic, new LongType(), null);
			AddProperty(PropertyIds.MinimumValue, null, StorageClass.Dynamic, new LongType(), null);

			AddProperty(PropertyIds.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
			AddProperty(PropertyIds.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
		}
	}
}
