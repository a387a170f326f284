/*
 * Declares the stored property slots of the UInt32 online parameter with dynamic storage. Value,
 * default value, maximum and minimum use UIntType, distinct values use DistinctValuesType, and the
 * display and edit formats use StringType.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
    public class UIntOnlineParameterTemplate : OnlineParameterTemplateBase<UIntOnlineParameter>
    {
        public UIntOnlineParameterTemplate()
            : base(UIntOnlineParameter.ParameterTypeId)
        {
        }
        #region protected override void CreateProperties()

        protected override void CreateProperties()
        {
            // Base slots are created first, then the type-specific ones.
            base.CreateProperties();

            AddProperty(
                OnlineParameterProperties.Value, null, StorageClass.Dynamic, new UIntType(), null
                );

            AddProperty(
                OnlineParameterProperties.DefaultValue, null, StorageClass.Dynamic, new UIntType(), null
                );

            AddProperty(
                OnlineParameterProperties.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null
                );


            AddProperty(
                OnlineParameterProperties.MaximumValue, null, StorageClass.Dynamic, new UIntType(), null
                );

            AddProperty(
                OnlineParameterProperties.MinimumValue, null, StorageClass.Dynamic, new UIntType(), null
                );

            AddProperty(
                OnlineParameterProperties.DisplayFormat, null, StorageClass.Dynamic, new StringType(), null
                );
            // This slot backs EditFormat in UIntOnlineParameter, which reads and writes the same
            // raw id 22.
            AddProperty(
                22, null, StorageClass.Dynamic, new StringType(), null
                );

        }
        #endregion
    }
}
