/*
 * Communication contract with three phases: connect, exchange batches of transactions, and
 * disconnect.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent
{
    public interface ICommunicationAsync
    {
        /// <summary>
        /// The abort callback is supplied at connect time.
        /// </summary>
        Task<ConnectResponse> ConnectAsync(ConnectRequest request, AbortCallback abortCallback, IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
        /// <summary>
        /// Each batch is sent with a communication reference Guid, and progress can carry the
        /// responses received so far.
        /// </summary>
        Task<FdtList<TransactionResponse>> CommunicationRequestAsync(FdtList<TransactionRequest> request, Guid communicationReference, IProgress<ProgressInfo<FdtList<TransactionResponse>>> progress, CancellationToken cancellationToken);
        /// <summary>
        /// Disconnect takes no cancellation token.
        /// </summary>
        Task<DisconnectResponse> DisconnectAsync(DisconnectRequest request, IProgress<ProgressInfo> progress);
    }
}
