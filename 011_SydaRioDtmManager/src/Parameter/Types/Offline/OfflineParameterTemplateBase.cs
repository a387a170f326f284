#region Using directives

using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Common;

#endregion Using directives

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	/// <summary>
	/// Represents a base class for offline parameter templates.
	/// </summary>
	/// <typeparam name="TParameter"></typeparam>
	public abstract class OfflineParameterTemplateBase<TParameter> : ParameterTemplateBase<TParameter>
		where TParameter : IParameter, new()
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OfflineParameterTemplateBase&lt;TOfflineParameter&gt;"/> class.
		/// </summary>
		/// <param name="id"></param>
		protected OfflineParameterTemplateBase(string id) : base(id)
		{
		}

		/// <summary>
		/// For all the offline parameters, the following properties are set:
		/// IsEditable, Visibility, Label, DescriptionText, Unit, IsValid, ValidationError.
		/// </summary>
		protected override void CreateProperties()
		{
			// A single type instance is shared by all the properties of the same kind.
			var stringType = new StringType();
			var boolType = new BoolType();

			AddProperty(PropertyIds.IsEditable, null, StorageClass.Dynamic, boolType, null);
			AddProperty(PropertyIds.Visibility, null, StorageClass.Dynamic, boolType, null);

			// Label, DescriptionText and Unit are registered with StringType, although the
			// properties expose them as ResourceToken.
			AddProperty(PropertyIds.Label, null, StorageClass.Dynamic, stringType, null);
			AddProperty(PropertyIds.DescriptionText, null, StorageClass.Dynamic, stringType, null);
			AddProperty(PropertyIds.Unit, null, StorageClass.Dynamic, stringType, null);

			AddProperty(PropertyIds.IsValid, null, StorageClass.Dynamic, boolType, null);
			AddProperty(PropertyIds.ValidationError, null, StorageClass.Dynamic, stringType, null);
		}
	}
}
