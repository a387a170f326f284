/*
 * Gives callers a shorter form of the connection's request call: the extension forwards the
 * request unchanged and returns the connection's own task for the response.
 */
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Communication;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    /// <summary>
    /// Sends one request over a device connection without a cancellation token.
    /// </summary>
    internal static class TaskHelpers
    {
        public static Task<TResponse> CommunicationRequestAsync<TRequest, TResponse>(this IDeviceConnection<TRequest, TResponse> deviceConnection, TRequest request)
            where TRequest : TransactionRequest where TResponse : TransactionResponse
        {
            // With CancellationToken.None the caller cannot cancel the request, so the task ends
            // only when the connection completes or fails it.
            return deviceConnection.CommunicationRequestAsync(request, CancellationToken.None);
        }
    }
}
