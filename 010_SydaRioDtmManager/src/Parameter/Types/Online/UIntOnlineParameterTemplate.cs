/*
 * Declares the property slots of a UIntOnlineParameter under UIntOnlineParameter.ParameterTypeId.
 * The slots hold the value and its default, the distinct values, the minimum and maximum bounds,
 * and two format strings.
 */
namespace SydaRio.DtmManager.Parameter.Types.Online
{
	using SydaRio.DtmManager.Parameter.Model.Core.Common;
	using SydaRio.DtmManager.Parameter.Model.Types;
	using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
	using SydaRio.DtmManager.Parameter.Types.Core;

	/// <summary>
	/// Defines the <see cref="UIntOnlineParameterTemplate"/>
	/// </summary>
	public class UIntOnlineParameterTemplate : OnlineParameterTemplateBase<UIntOnlineParameter>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UIntOnlineParameterTemplate"/> class.
		/// </summary>
		public UIntOnlineParameterTemplate() : 
				base(UIntOnlineParameter.ParameterTypeId)
		{
		}

		/// <summary>
		/// Method CreateProperties
		/// </summary>
		protected override void CreateProperties()
		{
			base.CreateProperties();
						// Value and DefaultValue share UIntType, so
						// OnlineValueParameter.ApplyDefaultValue copies between two slots of the
						// same type.
						AddProperty((ushort)ValuePropertyId.Value, null, StorageClass.Dynamic, new UIntType(), null);
			AddProperty((ushort)ValuePropertyId.DefaultValue, null, StorageClass.Dynamic, new UIntType(), null);
			AddProperty((ushort)ValuePropertyId.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
			// The bounds are keyed by UIntOnlinePropertyId ids rather than ValuePropertyId ids,
			// and they use UIntType like the value they limit.
			AddProperty((ushort)UIntOnlinePropertyId.MaximumValue, null, StorageClass.Dynamic, new UIntType(), null);
			AddProperty((ushort)UIntOnlinePropertyId.MinimumValue, null, StorageClass.Dynamic, new UIntType(), null);
			// DisplayFormat and EditFormat are plain string slots.
			AddProperty((ushort)NumericalValuePropertyId.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
			AddProperty((ushort)NumericalValuePropertyId.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
		}
	}
}
