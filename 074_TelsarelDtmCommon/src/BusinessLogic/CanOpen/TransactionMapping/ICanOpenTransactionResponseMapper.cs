/*
 * Contract for writing a transaction response back into parameters. It is given the sent requests,
 * the parameter mappings and a parameter access.
 */
using System.Collections.Generic;
using Cynorix.Communication;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.TransactionMapping
{
    public interface ICanOpenTransactionResponseMapper
    {
        void MapToParameters(TransactionResponse response, IEnumerable<TransactionRequest> requests,
            IEnumerable<CanOpenParameterMappingBase> parameterMappings, IParameterAccess parameterAccess);
    }
}
