using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    /// <summary>
    /// This interface describes the communication of child devices through a channel.
    /// </summary>
    public interface IChildCommunicationAsync
    {
        /// <summary>
        /// Connects the child device through the given channel.
        /// </summary>
        /// <param name="channelId">The id of the channel.</param>
        /// <param name="request">The connect request.</param>
        /// <param name="abortCallback">Callback invoked when the communication is aborted.</param>
        /// <param name="progress">Progress reporting</param>
        /// <param name="cancellationToken">Token containing the cancellation state.</param>
        /// <returns>The connect response.</returns>
        Task<ConnectResponse> ConnectAsync(
            string channelId,
            ConnectRequest request,
            AbortCallback abortCallback,
            IProgress<ProgressInfo> progress,
            CancellationToken cancellationToken);

        /// <summary>
        /// Sends communication requests through the given channel.
        /// </summary>
        /// <param name="channelId">The id of the channel.</param>
        /// <param name="request">The transaction requests.</param>
        /// <param name="communicationReference">The communication reference of the connection.</param>
        /// <param name="progress">Progress reporting</param>
        /// <param name="cancellationToken">Token containing the cancellation state.</param>
        /// <returns>The transaction responses.</returns>
        Task<FdtList<TransactionResponse>> CommunicationRequestAsync(
            string channelId,
            FdtList<TransactionRequest> request,
            Guid communicationReference,
            IProgress<ProgressInfo<FdtList<TransactionResponse>>> progress,
            CancellationToken cancellationToken);

        /// <summary>
        /// Disconnects the child device from the given channel.
        /// </summary>
        /// <param name="channelId">The id of the channel.</param>
        /// <param name="request">The disconnect request.</param>
        /// <param name="progress">Progress reporting</param>
        /// <returns>The disconnect response.</returns>
        Task<DisconnectResponse> DisconnectAsync(
            string channelId,
            DisconnectRequest request,
            IProgress<ProgressInfo> progress);
    }
}
