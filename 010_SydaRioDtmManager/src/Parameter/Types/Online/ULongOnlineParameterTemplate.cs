/*
 * Declares the property slots behind ULongOnlineParameter, built with its ParameterTypeId. Every
 * id that the class's accessors read or write gets a slot here: Value, DefaultValue,
 * DistinctValues, the bounds and the formats.
 */
namespace SydaRio.DtmManager.Parameter.Types.Online
{
	using SydaRio.DtmManager.Parameter.Model.Core.Common;
	using SydaRio.DtmManager.Parameter.Model.Types;
	using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
	using SydaRio.DtmManager.Parameter.Types.Core;

	/// <summary>
	/// Defines the <see cref="ULongOnlineParameterTemplate"/>
	/// </summary>
	public class ULongOnlineParameterTemplate : OnlineParameterTemplateBase<ULongOnlineParameter>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ULongOnlineParameterTemplate"/> class.
		/// </summary>
		public ULongOnlineParameterTemplate() : 
				base(ULongOnlineParameter.ParameterTypeId)
		{
		}

		/// <summary>
		/// Method CreateProperties
		/// </summary>
		protected override void CreateProperties()
		{
			base.CreateProperties();
						// ULongType matches OnlineValueParameter<ulong>, whose Value and
						// DefaultValue accessors and ApplyDefaultValue use these two slots.
						AddProperty((ushort)ValuePropertyId.Value, null, StorageClass.Dynamic, new ULongType(), null);
			AddProperty((ushort)ValuePropertyId.DefaultValue, null, StorageClass.Dynamic, new ULongType(), null);
			// The DistinctValues setter stores a ReadOnlyCollection copy of the supplied sequence
			// in this slot.
			AddProperty((ushort)ValuePropertyId.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
			// ValidateInternal reads its bounds from these slots and accepts only Min <= Value <=
			// Max, so a value of 7 with bounds 0..5 is marked invalid.
			AddProperty((ushort)UIntOnlinePropertyId.MaximumValue, null, StorageClass.Dynamic, new ULongType(), null);
			AddProperty((ushort)UIntOnlinePropertyId.MinimumValue, null, StorageClass.Dynamic, new ULongType(), null);
			// The DisplayFormat and EditFormat setters write these slots through
			// SetValueByConstant.
			AddProperty((ushort)NumericalValuePropertyId.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
			AddProperty((ushort)NumericalValuePropertyId.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
		}
	}
}
