/*
 * Describes the property layout of an int-valued online parameter, whose type id is
 * "IntOnlineType". CreateProperties registers the shared online properties first. It then adds the
 * IntType value, limit and distinct-value entries and two string formats, which IntOnlineParameter
 * reads and writes through the same PropertyIds.
 */
namespace SydaRio.DtmManager.Parameter.Types.Online
{
    using SydaRio.DtmManager.Parameter.Model.Core.Common;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Model.Types;
    using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
    using SydaRio.DtmManager.Parameter.Types.Core;

    /// <summary>
    /// The template for <see cref="IntOnlineParameter"/>.
    /// </summary>
    public class IntOnlineParameterTemplate : OnlineParameterTemplateBase<IntOnlineParameter>
    {
        /// <summary>
        /// Creates an instance of the <see cref="IntOnlineParameterTemplate"/>.
        /// </summary>
        public IntOnlineParameterTemplate()
            : base(IntOnlineParameter.ParameterTypeId)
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
            this.AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new IntType(), null);
            this.AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new IntType(), null);
            this.AddProperty(PropertyIds.AlternativeValue, null, StorageClass.Dynamic, new IntType(), null);
            this.AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
            // IntOnlineParameter.ValidateInternal reads this and MinimumValue as an inclusive
            // range: with limits 0 and 100, a value of 100 is valid and 101 is not.
            this.AddProperty(PropertyIds.MaximumValue, null, StorageClass.Dynamic, new IntType(), null);
            this.AddProperty(PropertyIds.MinimumValue, null, StorageClass.Dynamic, new IntType(), null);
            this.AddProperty(PropertyIds.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
            this.AddProperty(PropertyIds.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
        }
    }
}
