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
            this.AddProperty(PropertyId.IsReadable, null, StorageClass.Dynamic, boolType, null);
            this.AddProperty(PropertyId.IsWritable, null, StorageClass.Dynamic, boolType, null);
            this.AddProperty(PropertyId.IsEditable, null, StorageClass.Dynamic, boolType, null);
            this.AddProperty(PropertyId.Visible, null, StorageClass.Dynamic, boolType, null);
            this.AddProperty(PropertyId.Label, null, StorageClass.Dynamic, stringType, null);
            this.AddProperty(PropertyId.Unit, null, StorageClass.Dynamic, stringType, null);
            this.AddProperty(PropertyId.Description, null, StorageClass.Dynamic, stringType, null);
            this.AddProperty(PropertyId.IsInsecure, null, StorageClass.Dynamic, boolType, null);
            this.AddProperty(PropertyId.IsDynamic, null, StorageClass.Dynamic, boolType, null);
            // The IsValid property is registered here for every online type, and
            // OnlineParameter.GetState reads it.
            this.AddProperty(PropertyId.IsValid, null, StorageClass.Dynamic, boolType, null);
            this.AddProperty(PropertyId.ErrorInfo, null, StorageClass.Dynamic, stringType, null);
            this.AddProperty(PropertyId.ValidationError, null, StorageClass.Dynamic, stringType, null);
        }
    }
}
