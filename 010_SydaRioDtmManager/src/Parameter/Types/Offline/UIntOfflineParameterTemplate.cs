/*
 * Defines the property layout for UIntOfflineParameter. After the common offline properties it
 * adds uint Value, DefaultValue, MaximumValue and MinimumValue, a distinct-values list, and two
 * string format properties. The keys match those read by UIntOfflineParameter, whose
 * ValidateInternal checks Value against MinimumValue and MaximumValue.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    /// <summary>
    /// This defines the offline off parameter template for the standard parameters of type UInt.
    /// </summary>
    public class UIntOfflineParameterTemplate : OfflineParameterTemplateBase<UIntOfflineParameter>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UIntOfflineParameterTemplate()
            : base(UIntOfflineParameter.ParameterTypeId)
        {
        }

        /// <summary>
        /// Create static properties for this variant of parameter type.
        /// </summary>
        protected override void CreateProperties()
        {
            base.CreateProperties();

            // One UIntType instance is reused for all four numeric properties, so they share the
            // same type rules.
            var type = new UIntType();
            AddProperty((int) OfflinePropertyId.Value, null, StorageClass.Dynamic, type, null);
            AddProperty((int) OfflinePropertyId.DefaultValue, null, StorageClass.Dynamic, type, null);
            AddProperty((int) OfflinePropertyId.DistinctValues, null, StorageClass.Dynamic,
                        new DistinctValuesType(), null);
            // MaximumValue and MinimumValue hold the inclusive bounds used by validation. For
            // example, with a range of 10 to 20, the value 20 is valid and 21 is invalid.
            AddProperty((int) OfflinePropertyId.MaximumValue, null, StorageClass.Dynamic, type, null);
            AddProperty((int) OfflinePropertyId.MinimumValue, null, StorageClass.Dynamic, type, null);
            // UIntOfflineParameter sets DisplayFormat and EditFormat through SetValueByConstant
            // and serializes them as nullable strings, so a null format survives a round trip.
            AddProperty((int) OfflinePropertyId.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null);
            AddProperty((int) OfflinePropertyId.EditFormat, null, StorageClass.Dynamic, new StringType(), null);
        }
    }
}
