/*
 * Declares the stored property slots of the string online parameter with dynamic storage. Value
 * and default value use StringType, distinct values use DistinctValuesType, and the minimum and
 * maximum lengths use UIntType.
 */
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;

namespace SydaRio.DtmManager.Parameter.Types.Online 
{
    public class StringOnlineParameterTemplate : OnlineParameterTemplateBase<StringOnlineParameter>
    {
        public StringOnlineParameterTemplate()
            : base(StringOnlineParameter.ParameterTypeId)
        {
        }

        /// <summary>
        /// Base slots are created first, then the string-specific ones.
        /// </summary>
        protected override void CreateProperties()
        {
            // Set base type info
            base.CreateProperties();

            AddProperty(
                OnlineParameterProperties.Value, null, StorageClass.Dynamic, new StringType(), null
                );

            AddProperty(
                OnlineParameterProperties.DefaultValue, null, StorageClass.Dynamic, new StringType(), null
                );

            AddProperty(
                OnlineParameterProperties.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null
                );

            // These two slots back MinimumLength and MaximumLength in StringOnlineParameter, whose
            // length check in ValidateInternal reads both.
            AddProperty(
                OnlineParameterProperties.MinimumLength, null, StorageClass.Dynamic, new UIntType(), null
                );

            AddProperty(
                OnlineParameterProperties.MaximumLength, null, StorageClass.Dynamic, new UIntType(), null
                );
        }
    }
}
