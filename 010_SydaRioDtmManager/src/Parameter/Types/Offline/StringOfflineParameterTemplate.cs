/*
 * Defines the property layout for StringOfflineParameter. The base template first adds the shared
 * flag and text properties, and this override then adds a string Value and DefaultValue, a
 * distinct-values list, and uint length bounds. StringOfflineParameter reads these properties by
 * the same OfflinePropertyId keys that are added here.
 */
using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    /// <summary>
    /// This defines the offline off parameter template for the standard parameters of type String.
    /// </summary>
    public class StringOfflineParameterTemplate : OfflineParameterTemplateBase<StringOfflineParameter>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public StringOfflineParameterTemplate()
            : base(StringOfflineParameter.ParameterTypeId)
        {
        }

        /// <summary>
        /// Create static properties for this variant of parameter type.
        /// </summary>
        protected override void CreateProperties()
        {
            // The base call runs first so that the common IsEditable, Visible, Label, Description,
            // Unit, IsValid and ValidationError properties sit alongside the string-specific ones.
            base.CreateProperties();

            // One StringType instance serves both Value and DefaultValue.
            var strType = new StringType();
            AddProperty((int) OfflinePropertyId.Value, null, StorageClass.Dynamic, strType, null);
            AddProperty((int) OfflinePropertyId.DefaultValue, null, StorageClass.Dynamic, strType, null);
            AddProperty((int) OfflinePropertyId.DistinctValues, null, StorageClass.Dynamic,
                        new DistinctValuesType(), null);
            // The length bounds are stored as uint to match the uint getters and the ReadUInt32
            // calls in StringOfflineParameter.
            AddProperty((int) OfflinePropertyId.MinimumLength, null, StorageClass.Dynamic, new UIntType(), null);
            AddProperty((int) OfflinePropertyId.MaximumLength, null, StorageClass.Dynamic, new UIntType(), null);
        }
    }
}
