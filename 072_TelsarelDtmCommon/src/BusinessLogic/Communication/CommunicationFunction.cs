using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// This delegate defines the signature of a communication function,
    /// which takes a collection of communication requests and
    /// returns a collection of communication responses.
    /// </summary>
    /// <typeparam name="TRequest">The type of the request items.</typeparam>
    /// <typeparam name="TResponse">The type of the response items.</typeparam>
    /// <param name="request">The communication request items.</param>
    /// <param name="cancellationToken">Token containing the cancellation state.</param>
    /// <returns>
    /// Collection of communication response items.
    /// </returns>
    public delegate Task<IEnumerable<TResponse>> CommunicationFunction<in TRequest, TResponse>(
        IEnumerable<TRequest> request, CancellationToken cancellationToken)
        where TRequest : TransactionRequest
        where TResponse : TransactionResponse;
}
