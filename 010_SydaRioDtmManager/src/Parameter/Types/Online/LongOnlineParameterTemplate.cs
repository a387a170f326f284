/*
 * Describes the property layout of a long-valued online parameter, whose type id is
 * "LongOnlineType". CreateProperties registers the shared online properties first. It then adds
 * the LongType value, limit and distinct-value entries and two string formats, which
 * LongOnlineParameter reads and writes through the same PropertyIds.
 */
namespace SydaRio.DtmManager.Parameter.Types.Online
{
    using SydaRio.DtmManager.Parameter.Model.Core.Common;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Model.Types;
    using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
    using SydaRio.DtmManager.Parameter.Types.Core;

    /// <summary>
    /// The template for <see cref="LongOnlineParameter"/>.
    /// </summary>
    public class LongOnlineParameterTemplate : OnlineParameterTemplateBase<LongOnlineParameter>
    {
        /// <summary>
        /// Creates an instance of the <see cref="LongOnlineParameterTemplate"/>.
        /// </summary>
        public LongOnlineParameterTemplate()
            : base(LongOnlineParameter.ParameterTypeId)
        {
        }

        /// <summary>
        /// Creates all properties of the type.
        /// </summary>
        protected override void CreateProperties()
        {
            // Runs first so the shared online properties exist before the typed entries are added.
            base.CreateProperties();

            // create template specific properties
            this.AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new LongType(), null);
            this.AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new LongType(), null);
            this.AddProperty(PropertyIds.AlternativeValue, null, StorageClass.Dynamic, new LongType(), null);
            this.AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
            // Both limits are LongType so LongOnlineParameter can read them as long. Its
            // SetValueRange rejects a minimum above the maximum, such as 10 and 5, before either
            // entry is written.
            this.AddProperty(PropertyIds.MaximumValue, null, StorageClass.Dynamic, new LongType(), null);
            this.AddProperty(PropertyIds.MinimumValue, null, StorageClass.Dynamic, new LongType(), null);
            this.AddProperty(PropertyIds.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
            this.AddProperty(PropertyIds.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
        }
    }
}
