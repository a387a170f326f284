using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	/// <summary>
	/// Represents a template for a string parameter.
	/// </summary>
	public class StringOfflineParameterTemplate : OfflineParameterTemplateBase<StringOfflineParameter>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StringOfflineParameterTemplate"/> class.
		/// </summary>
		public StringOfflineParameterTemplate() : base(StringOfflineParameter.ParameterTypeId)
		{
		}

		/// <summary>
		/// Sets the following properties: Value, DefaultValue, DistinctValues, MaximumLength,
		/// MinimumLength.
		/// </summary>
		protected override void CreateProperties()
		{
			base.CreateProperties();

			// The two length bounds use UIntType to match the uint properties and the UInt32 reads
			// and writes.
			AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new StringType(), null);
			AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new StringType(), null);
			AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
			AddProperty(PropertyIds.MinimumLength, null, StorageClass.Dynamic, new UIntType(), null);
			AddProperty(PropertyIds.MaximumLength, null, StorageClass.Dynamic, new UIntType(), null);
		}
	}
}
