/*
 * Concrete SDO read mapper. It accepts only mappings whose parameter id appears in the bus mapping
 * configuration and hands each SDO mapping the full raw response bytes.
 */
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.TransactionMapping
{
    internal class ReadSdoResponseMapper : ReadMapper
    {
        private readonly CanOpenBusMappingJob _busMappingJob;

        public ReadSdoResponseMapper(CanOpenBusMappingJob busMappingJob, ICanOpenTransactionResponseMapper nextMapper)
            : base(busMappingJob, nextMapper)
        {
            this._busMappingJob = busMappingJob;
        }

        protected override bool IsTargetParameterMapping(CanOpenParameterMappingBase parameterMapping)
        {
            // Scans the configuration's mappings again for every candidate, matching by
            // ParameterId only.
            return _busMappingJob.BusMappingConfig.GetMappings().Any(param => param.ParameterId == parameterMapping.ParameterId);
        }

        protected override void SetParameterValue(byte[] value, CanOpenParameterMappingBase parameterMapping, IParameterAccess parameterAccess)
        {
            // Mappings that are not SDO mappings are skipped without error.
            var sdoParameterMapping = parameterMapping as SdoParameterMappingBase;

            if (sdoParameterMapping != null)
            {
                sdoParameterMapping.SetValue(value, parameterAccess);
            }
        }

        protected sealed override void MapToParameter(byte[] rawData, int startAddress, CanOpenParameterMappingBase parameterMapping, IParameterAccess parameterAccess)
        {
            // The whole raw data goes to SetParameterValue without slicing; sealing keeps
            // subclasses from changing this step.
            SetParameterValue(rawData, parameterMapping, parameterAccess);
        }
    }
}
