using System.Collections.Generic;
using Cynorix.Communication;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.TransactionMapping
{
    /// <summary>
    /// This interface describes the mapping of CANopen transaction responses to the parameters.
    /// </summary>
    public interface ICanOpenTransactionResponseMapper
    {
        /// <summary>
        /// Maps the response of the device to the parameters.
        /// </summary>
        /// <param name="response">The transaction response.</param>
        /// <param name="requests">The sent transaction requests.</param>
        /// <param name="parameterMappings">The parameter mappings.</param>
        /// <param name="parameterAccess">The parameter access.</param>
        void MapToParameters(
            TransactionResponse response,
            IEnumerable<TransactionRequest> requests,
            IEnumerable<CanOpenParameterMappingBase> parameterMappings,
            IParameterAccess parameterAccess);
    }
}
