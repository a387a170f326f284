using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	/// <summary>
	/// Represents a template for an IntOfflineParameter.
	/// </summary>
	public class IntOfflineParameterTemplate : OfflineParameterTemplateBase<IntOfflineParameter>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="IntOfflineParameterTemplate"/> class.
		/// </summary>
		public IntOfflineParameterTemplate() : base(IntOfflineParameter.ParameterTypeId)
		{
		}

		/// <summary>
		/// Sets the following properties: Value, DefaultValue, DistinctValues, MaximumValue,
		/// MinimumValue, DisplayFormat, EditFormat.
		/// </summary>
		protected override void CreateProperties()
		{
			// The base properties are registered first, so that every offline parameter also
			// carries the shared state and display properties.
			base.CreateProperties();

			// Value, DefaultValue and both bounds all use IntType, which matches the Int32 reads
			// and writes in IntOfflineParameter.
			AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new IntType(), null);
			AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new IntType(), null);
			AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic,  new DistinctValuesType(), null);
			AddProperty(PropertyIds.MaximumValue, null, StorageClass.Dynamic, new IntType(), null);
			AddProperty(PropertyIds.MinimumValue, null, StorageClass.Dynamic, new IntType(), null);
			// The format strings have no default here, and WriteNullable records a null one with
			// only its flag.
			AddProperty(PropertyIds.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
			AddProperty(PropertyIds.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
		}
	}
}
