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
            // The base call runs first so the common online properties exist before the
            // float-specific ones are added.
            base.CreateProperties();

            // create template specific properties
            this.AddProperty(PropertyId.Value, null, StorageClass.Dynamic, new FloatType(), null);
            // AlternativeValue uses the same FloatType as Value, so both hold values of one kind.
            this.AddProperty(PropertyId.AlternativeValue, null, StorageClass.Dynamic, new FloatType(), null);
            // The allowed-value list uses the shared DistinctValuesType instead of FloatType.
            this.AddProperty(PropertyId.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
            // The limits use FloatType, so they are stored as the same kind as Value.
            this.AddProperty(PropertyId.MaximumValue, null, StorageClass.Dynamic, new FloatType(), null);
            this.AddProperty(PropertyId.MinimumValue, null, StorageClass.Dynamic, new FloatType(), null);
            this.AddProperty(PropertyId.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
            this.AddProperty(PropertyId.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
        }
    }
}
