namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	using SydaRio.DtmManager.Parameter.Model.Core.Common;
	using SydaRio.DtmManager.Parameter.Model.Types;
	using SydaRio.DtmManager.Parameter.Types.Core;

	/// <summary>
	/// Defines the <see cref="BoolOfflineParameterTemplate"/>
	/// </summary>
	public class BoolOfflineParameterTemplate : OfflineParameterTemplateBase<BoolOfflineParameter>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BoolOfflineParameterTemplate"/> class.
		/// </summary>
		public BoolOfflineParameterTemplate() : 
				base(BoolOfflineParameter.ParameterTypeId)
		{
		}

		/// <summary>
		/// Method CreateProperties
		/// </summary>
		protected override void CreateProperties()
		{
			// Bool parameters declare only value, default and choices; there are no limits or
			// formats to declare.
			base.CreateProperties();
						AddProperty((ushort)ValuePropertyId.Value, null, StorageClass.Dynamic, new BoolType(), null);
			// The default uses the same BoolType as the value so ApplyDefaultValue can copy it
			// across directly.
			AddProperty((ushort)ValuePropertyId.DefaultValue, null, StorageClass.Dynamic, new BoolType(), null);
			AddProperty((ushort)ValuePropertyId.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
		}
	}
}
