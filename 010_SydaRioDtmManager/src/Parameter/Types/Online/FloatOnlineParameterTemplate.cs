/*
 * Describes the property layout of a float-valued online parameter. The constructor hands
 * FloatOnlineParameter.ParameterTypeId to the base template as this template's type id.
 * CreateProperties first lets OnlineParameterTemplateBase register the shared online flags and
 * texts. It then adds the value, limit and distinct-value entries and two string formats.
 */
namespace SydaRio.DtmManager.Parameter.Types.Online
{
    using SydaRio.DtmManager.Parameter.Model.Core.Common;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Model.Types;
    using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
    using SydaRio.DtmManager.Parameter.Types.Core;

    /// <summary>
    /// The template for <see cref="FloatOnlineParameter"/>.
    /// </summary>
    public class FloatOnlineParameterTemplate : OnlineParameterTemplateBase<FloatOnlineParameter>
    {
        /// <summary>
        /// Creates an instance of the <see cref="FloatOnlineParameterTemplate"/>.
        /// </summary>
        public FloatOnlineParameterTemplate()
            : base(FloatOnlineParameter.ParameterTypeId)
        {
        }

        /// <summary>
        /// Creates all properties of the type.
        /// </summary>
        protected override void CreateProperties()
        {
            // Must stay first: it registers IsValid, Label and the other properties that
            // OnlineParameter reads, and this type would lack them without it.
            base.CreateProperties();

            // create template specific properties
            this.AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new FloatType(), null);
            // Same layout as the int and long templates, with FloatType in place of IntType or
            // LongType for each value and limit entry.
            this.AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new FloatType(), null);
            this.AddProperty(PropertyIds.AlternativeValue, null, StorageClass.Dynamic, new FloatType(), null);
            this.AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
            this.AddProperty(PropertyIds.MaximumValue, null, StorageClass.Dynamic, new FloatType(), null);
            this.AddProperty(PropertyIds.MinimumValue, null, StorageClass.Dynamic, new FloatType(), null);
            this.AddProperty(PropertyIds.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
            this.AddProperty(PropertyIds.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
        }
    }
}
