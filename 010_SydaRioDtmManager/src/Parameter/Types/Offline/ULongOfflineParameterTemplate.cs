namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	using SydaRio.DtmManager.Parameter.Model.Core.Common;
	using SydaRio.DtmManager.Parameter.Model.Types;
	using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
	using SydaRio.DtmManager.Parameter.Types.Core;

	/// <summary>
	/// Class for unsigned long offline parameter templates.
	/// </summary>
	public class ULongOfflineParameterTemplate : OfflineParameterTemplateBase<ULongOfflineParameter>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ULongOfflineParameterTemplate" /> class.
		/// </summary>
		public ULongOfflineParameterTemplate() : base(ULongOfflineParameter.ParameterTypeId) { }

		/// <summary>
		/// Creates the properties and adds them to the property collection via method AddProperty.
		/// </summary>
		protected override void CreateProperties()
		{
			// The base properties must be registered before the type-specific ones below.
			base.CreateProperties();

			// Value, default, maximum and minimum all use ULongType, so they share the same type
			// handling as the ulong accessors on the parameter.
			this.AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new ULongType(), null);
			this.AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new ULongType(), null);
			// The distinct values use the list-comparing DistinctValuesType, so two lists count as
			// equal when their items match in order.
			this.AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
			this.AddProperty(PropertyIds.MaximumValue, null, StorageClass.Dynamic, new ULongType(), null);
			this.AddProperty(PropertyIds.MinimumValue, null, StorageClass.Dynamic, new ULongType(), null);
			// Both format strings use StringType; the parameter reads and writes them through
			// these ids.
			this.AddProperty(PropertyIds.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
			this.AddProperty(PropertyIds.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
		}
	}
}
