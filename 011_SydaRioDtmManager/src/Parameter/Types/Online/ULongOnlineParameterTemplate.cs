/*
 * Declares the stored property slots of the UInt64 online parameter with dynamic storage. Value,
 * default value, maximum and minimum use ULongType, distinct values use DistinctValuesType, and
 * the display and edit formats use StringType.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
    public class ULongOnlineParameterTemplate : OnlineParameterTemplateBase<ULongOnlineParameter>
    {
        public ULongOnlineParameterTemplate()
            : base(ULongOnlineParameter.ParameterTypeId)
        {
        }
        #region protected override void CreateProperties()

        protected override void CreateProperties()
        {
            // Base slots are created first, then the type-specific ones.
            base.CreateProperties();

            AddProperty(
                OnlineParameterProperties.Value, null, StorageClass.Dynamic, new ULongType(), null
                );

            AddProperty(
                OnlineParameterProperties.DefaultValue, null, StorageClass.Dynamic, new ULongType(), null
                );

            AddProperty(
                OnlineParameterProperties.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null
                );


            // These slots back MaximumValue and MinimumValue, which the range check in
            // ULongOnlineParameter reads.
            AddProperty(
                OnlineParameterProperties.MaximumValue, null, StorageClass.Dynamic, new ULongType(), null
                );

            AddProperty(
                OnlineParameterProperties.MinimumValue, null, StorageClass.Dynamic, new ULongType(), null
                );


            AddProperty(
                OnlineParameterProperties.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null
                );
            // This slot backs EditFormat in ULongOnlineParameter, which reads and writes the same
            // raw id 22.
            AddProperty(
                22, null, StorageClass.Dynamic, new StringType(), null
                );
        }
        #endregion
    }
}
