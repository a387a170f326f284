/*
 * Registers the stored properties of a byte online parameter under the property ids that
 * ByteOnlineParameter reads and writes. These are the value and default value as bytes, the
 * distinct values list, the byte range bounds and the two format strings, each with Dynamic
 * storage. The constructor passes ByteOnlineParameter.ParameterTypeId to the base class.
 */
using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	/// <summary>
	/// Represents a template for byte online template.
	/// </summary>
	public class ByteOnlineParameterTemplate : OnlineParameterTemplateBase<ByteOnlineParameter>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ByteOnlineParameterTemplate"/> class.
		/// </summary>
		public ByteOnlineParameterTemplate()
			: base(ByteOnlineParameter.ParameterTypeId)
		{
		}

		/// <summary>
		/// Creates the properties.
		/// </summary>
		protected override void CreateProperties()
		{
			// Keeps the base template's properties; the registrations below are added on top of
			// them.
			base.CreateProperties();

			this.AddProperty<Byte, ByteType>((Int32)ByteOnlineParameter.PropertyIds.Value, null, StorageClass.Dynamic, new ByteType(), null);
			this.AddProperty<Byte, ByteType>((Int32)ByteOnlineParameter.PropertyIds.DefaultValue, null, StorageClass.Dynamic, new ByteType(), null);

			this.AddProperty<DistinctValuesType>((Int32)ByteOnlineParameter.PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);

			// The bounds are bytes, so ByteOnlineParameter.ValidateInternal compares within 0 to
			// 255; with bounds 10 and 20, a value of 25 is marked invalid and the message names
			// both bounds.
			this.AddProperty<Byte, ByteType>((Int32)ByteOnlineParameter.PropertyIds.MaximumValue, null, StorageClass.Dynamic, new ByteType(), null);
			this.AddProperty<Byte, ByteType>((Int32)ByteOnlineParameter.PropertyIds.MinimumValue, null, StorageClass.Dynamic, new ByteType(), null);

			this.AddProperty<String, StringType>((Int32)ByteOnlineParameter.PropertyIds.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
			this.AddProperty<String, StringType>((Int32)ByteOnlineParameter.PropertyIds.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
		}
	}
}
