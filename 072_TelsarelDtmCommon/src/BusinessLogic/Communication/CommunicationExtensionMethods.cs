/*
 * Sends a single request through the batch CommunicationRequestAsync of a connection by wrapping
 * it in a one-element array, and returns the one response.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public static class CommunicationExtensionMethods
    {
        /// <summary>
        /// CommunicationRequestAsync for one transaction request.
        /// </summary>
        public static async Task<TResponse> CommunicationRequestAsync<TRequest, TResponse>(
            this IDeviceConnection<TRequest, TResponse> deviceConnection, TRequest request,
            CancellationToken cancellationToken)
            where TRequest : TransactionRequest where TResponse : TransactionResponse
        {
            // Single throws InvalidOperationException if the connection returns no response or
            // more than one.
            return (await deviceConnection.CommunicationRequestAsync(new[] { request }, cancellationToken)
                   .ConfigureAwait(false)).Single();
        }
    }
}
