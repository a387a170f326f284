/*
 * Adds a value-writing step to the read response mapper, for subclasses that store raw response
 * bytes into a parameter.
 */
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.TransactionMapping
{
    internal abstract class ReadMapper : CanOpenReadResponseMapperBase
    {
        protected ReadMapper(CanOpenBusMappingJob busMappingJob, ICanOpenTransactionResponseMapper nextMapper) 
            : base(busMappingJob, nextMapper)
        {
        }

        /// <summary>
        /// Called with the raw response bytes for a single mapping.
        /// </summary>
        protected abstract void SetParameterValue(byte[] value, CanOpenParameterMappingBase parameterMapping, IParameterAccess parameterAccess);
    }
}
