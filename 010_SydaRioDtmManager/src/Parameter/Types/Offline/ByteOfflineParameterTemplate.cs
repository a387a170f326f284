/*
 * Declares the property slots that ByteOfflineParameter reads and writes. It is built with
 * ByteOfflineParameter.ParameterTypeId, and each slot is keyed by the id the parameter's accessors
 * use. Each slot also gets a type descriptor for a byte, a string or a list of distinct values.
 */
namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	using SydaRio.DtmManager.Parameter.Model.Core.Common;
	using SydaRio.DtmManager.Parameter.Model.Types;
	using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
	using SydaRio.DtmManager.Parameter.Types.Core;

	/// <summary>
	/// Defines the <see cref="ByteOfflineParameterTemplate"/>
	/// </summary>
	public class ByteOfflineParameterTemplate : OfflineParameterTemplateBase<ByteOfflineParameter>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ByteOfflineParameterTemplate"/> class.
		/// </summary>
		public ByteOfflineParameterTemplate() : 
				base(ByteOfflineParameter.ParameterTypeId)
		{
		}

		/// <summary>
		/// Method CreateProperties
		/// </summary>
		protected override void CreateProperties()
		{
			base.CreateProperties();
						// Value and DefaultValue both use ByteType, which matches the single byte
						// that ReadData reads and GetValue returns.
						AddProperty((ushort)ValuePropertyId.Value, null, StorageClass.Dynamic, new ByteType(), null);
			AddProperty((ushort)ValuePropertyId.DefaultValue, null, StorageClass.Dynamic, new ByteType(), null);
			AddProperty((ushort)ValuePropertyId.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
			// The bounds use UIntOfflinePropertyId ids, the same ids that MinimumValue and
			// MaximumValue use, so SetValueRange and ValidateInternal work on these slots.
			AddProperty((ushort)UIntOfflinePropertyId.MaximumValue, null, StorageClass.Dynamic, new ByteType(), null);
			AddProperty((ushort)UIntOfflinePropertyId.MinimumValue, null, StorageClass.Dynamic, new ByteType(), null);
			// The format strings may be null, which is why ReadData and WriteData pass them
			// through ReadNullable and WriteNullable.
			AddProperty((ushort)NumericalValuePropertyId.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
			AddProperty((ushort)NumericalValuePropertyId.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
		}
	}
}
