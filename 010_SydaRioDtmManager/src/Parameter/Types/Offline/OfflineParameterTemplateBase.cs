using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Types;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    /// <summary>
    /// This is the common template base type for all offline off parameter types.
    /// </summary>
    /// <typeparam name="TParameter"> </typeparam>
    public abstract class OfflineParameterTemplateBase<TParameter> : ParameterTemplateBase<TParameter>
        where TParameter : IParameter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="id"> The parameter type identifier. </param>
        protected OfflineParameterTemplateBase(string id)
            : base(id)
        {
        }

        /// <summary>
        /// Create static temporary properties.
        /// </summary>
        protected override void CreateProperties()
        {
            base.CreateProperties();

            var stringType = new StringType();
            var boolType = new BoolType();

            // All common properties use dynamic storage and no default value; subclasses call this
            // base first and add their value and limit properties after it.
            AddProperty((int) OfflinePropertyId.IsEditable, null, StorageClass.Dynamic, boolType, null);
            AddProperty((int)OfflinePropertyId.Visible, null, StorageClass.Dynamic, boolType, null);
            // Label, Description, Unit and ValidationError are registered with a string type even
            // though the parameter exposes them as ResourceToken.
            AddProperty((int)OfflinePropertyId.Label, null, StorageClass.Dynamic, stringType, null);
            AddProperty((int)OfflinePropertyId.Description, null, StorageClass.Dynamic, stringType, null);
            AddProperty((int)OfflinePropertyId.Unit, null, StorageClass.Dynamic, stringType, null);
            AddProperty((int)OfflinePropertyId.IsValid, null, StorageClass.Dynamic, boolType, null);
            AddProperty((int)OfflinePropertyId.ValidationError, null, StorageClass.Dynamic, stringType, null);
        }
    }
}
