/*
 * Completes the read mapper for SDO responses by writing the whole response data into those SDO
 * mappings that are listed in the bus mapping configuration.
 */
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using System.Linq;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.TransactionMapping
{
    internal class ReadSdoResponseMapper : ReadMapper
    {
        private readonly CanOpenBusMappingJob _busMappingJob;

        public ReadSdoResponseMapper(CanOpenBusMappingJob busMappingJob, ICanOpenTransactionResponseMapper nextMapper)
            : base(busMappingJob, nextMapper)
        {
            _busMappingJob = busMappingJob;
        }

        protected override bool IsTargetParameterMapping(CanOpenParameterMappingBase parameterMapping)
        {
            // A mapping is handled only when its ParameterId appears among the configuration's
            // mappings; that list is searched again for each mapping checked.
            return _busMappingJob.BusMappingConfig.GetMappings().Any(param => param.ParameterId == parameterMapping.ParameterId);
        }

        protected override void SetParameterValue(byte[] value, CanOpenParameterMappingBase parameterMapping, IParameterAccess parameterAccess)
        {
            // Mappings that are not SDO mappings are skipped without raising an error.
            var sdoMapping = parameterMapping as SdoParameterMappingBase;
            if (sdoMapping != null)
            {
                sdoMapping.SetValue(value, parameterAccess);
            }
        }

        protected sealed override void MapToParameter(
            byte[] rawData,
            int startAddress,
            CanOpenParameterMappingBase parameterMapping,
            IParameterAccess parameterAccess)
        {
            // The raw data is passed on whole and unchanged.
            SetParameterValue(rawData, parameterMapping, parameterAccess);
        }
    }
}
