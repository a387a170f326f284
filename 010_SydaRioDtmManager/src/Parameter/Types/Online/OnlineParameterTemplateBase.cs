namespace SydaRio.DtmManager.Parameter.Types.Online
{
    using SydaRio.DtmManager.Parameter.Model.Core.Common;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Model.Types.Common;
    using SydaRio.DtmManager.Parameter.Model.Types;
    using SydaRio.DtmManager.Parameter.Types.Core;

    /// <summary>
    /// Base class for all templates to create online parameter types.
    /// </summary>
    /// <typeparam name="TParameter">The parameter type which is created by the template.</typeparam>
    public abstract class OnlineParameterTemplateBase<TParameter> : ParameterTemplateBase<TParameter>
        where TParameter : IParameter
    {
        /// <summary>
        /// Creates an instance of the <see cref="OnlineParameterTemplateBase{TParameter}"/>.
        /// </summary>
        /// <param name="id">The type id of the template.</param>
        protected OnlineParameterTemplateBase(string id)
            : base(id)
        {
        }

        /// <summary>
        /// Creates all properties of the type.
        /// </summary>
        protected override void CreateProperties()
        {
            // create base model properties
            base.CreateProperties();

            // One StringType and one BoolType instance are shared by all the properties below.
            var stringType = new StringType();
            var boolType = new BoolType();

            // create template specific properties
            this.AddProperty(PropertyIds.IsReadable, null, StorageClass.Dynamic, boolType, null);
            this.AddProperty(PropertyIds.IsWriteable, null, StorageClass.Dynamic, boolType, null);
            this.AddProperty(PropertyIds.IsEditable, null, StorageClass.Dynamic, boolType, null);
            this.AddProperty(PropertyIds.Visible, null, StorageClass.Dynamic, boolType, null);
            this.AddProperty(PropertyIds.Label, null, StorageClass.Dynamic, stringType, null);
            this.AddProperty(PropertyIds.Unit, null, StorageClass.Dynamic, stringType, null);
            this.AddProperty(PropertyIds.Description, null, StorageClass.Dynamic, stringType, null);
            this.AddProperty(PropertyIds.IsInsecure, null, StorageClass.Dynamic, boolType, null);
            this.AddProperty(PropertyIds.IsDynamic, null, StorageClass.Dynamic, boolType, null);
            // The IsValid property is registered here for every online type, and
            // OnlineParameter.GetState reads it.
            this.AddProperty(PropertyIds.IsValid, null, StorageClass.Dynamic, boolType, null);
            this.AddProperty(PropertyIds.ErrorInfo, null, StorageClass.Dynamic, stringType, null);
            this.AddProperty(PropertyIds.ValidationError, null, StorageClass.Dynamic, stringType, null);
        }
    }
}
