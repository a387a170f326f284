using System;

using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	/// <summary>
	/// This type represents a parameter online template for a boolean value.
	/// </summary>
	public class BoolOnlineParameterTemplate : OnlineParameterTemplateBase<BoolOnlineParameter>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BoolOnlineParameterTemplate"/> class.
		/// </summary>
		public BoolOnlineParameterTemplate()
			: base(BoolOnlineParameter.ParameterTypeId)
		{
		}

		/// <summary>
		/// Creates the properties.
		/// </summary>
		protected override void CreateProperties()
		{
			base.CreateProperties();

			// Value and DefaultValue share BoolType. No minimum or maximum is registered, because
			// a Boolean has no range.
			this.AddProperty<Boolean, BoolType>((Int32)BoolOnlineParameter.PropertyIds.Value, null, StorageClass.Dynamic, new BoolType(), null);
			this.AddProperty<Boolean, BoolType>((Int32)BoolOnlineParameter.PropertyIds.DefaultValue, null, StorageClass.Dynamic, new BoolType(), null);

			this.AddProperty<DistinctValuesType>((Int32)BoolOnlineParameter.PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
		}
	}
}
