/*
 * Describes the property layout of a string-valued online parameter. After the shared online
 * properties from the base template, CreateProperties adds the StringType value entries and the
 * distinct values. It also adds a UIntType length range, which takes the place of the numeric
 * templates' minimum and maximum values.
 */
namespace SydaRio.DtmManager.Parameter.Types.Online
{
    using SydaRio.DtmManager.Parameter.Model.Core.Common;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Model.Types;
    using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
    using SydaRio.DtmManager.Parameter.Types.Core;

    /// <summary>
    /// The template for <see cref="StringOnlineParameter"/>.
    /// </summary>
    public class StringOnlineParameterTemplate : OnlineParameterTemplateBase<StringOnlineParameter>
    {
        /// <summary>
        /// Creates an instance of the <see cref="StringOnlineParameterTemplate"/>.
        /// </summary>
        public StringOnlineParameterTemplate()
            : base(StringOnlineParameter.ParameterTypeId)
        {
        }

        /// <summary>
        /// Creates all properties of the type.
        /// </summary>
        protected override void CreateProperties()
        {
            // Runs first so the shared online properties are registered before the string-specific
            // ones.
            base.CreateProperties();

            // create template specific properties
            this.AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new StringType(), null);
            this.AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new StringType(), null);
            this.AddProperty(PropertyIds.AlternativeValue, null, StorageClass.Dynamic, new StringType(), null);
            this.AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
            // StringOnlineParameter.ValidateInternal treats a null value as length 0 and checks it
            // against this inclusive range: with limits 0 and 5, "abcdef" is invalid.
            this.AddProperty(PropertyIds.MinimumLength, null, StorageClass.Dynamic, new UIntType(), null);
            this.AddProperty(PropertyIds.MaximumLength, null, StorageClass.Dynamic, new UIntType(), null);
        }
    }
}
