/*
 * Exposes an IChildCommunicationAsync, whose operations return tasks, through the Begin/Cancel/End
 * method pairs of the IChildCommunication contract. Each Begin method passes the matching task
 * method of Core to TaskToApm.Begin, together with its arguments, callback and state, and returns
 * the resulting IAsyncResult. The Cancel and End methods hand that same IAsyncResult back to
 * TaskToApm to stop the operation or to get its result.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{

    /// <summary>
    /// Encapsulates a <see cref="IChildCommunicationAsync"/> in order to provide a synchronous interface for getting information about
    /// communication between a parent and a child DTM.
    /// </summary>
    public class ChildCommunicationFacade : Facade<IChildCommunicationAsync>, Cynorix.Dtm.CommonComponent.Contract.Topology.IChildCommunication
    {
        /// <summary>
        /// The task-based object goes to the Facade base, and the methods below reach its
        /// operations through Core.
        /// </summary>
        public ChildCommunicationFacade(IChildCommunicationAsync childCommunicationAsync) : base(childCommunicationAsync)
        {
        }

        /// <inheritdoc />
        public IAsyncResult BeginConnect(string channelId, Cynorix.Communication.ConnectRequest request, Fdt.ProgressCallback progress, Cynorix.Communication.AbortCallback abortCallback, AsyncCallback callback, object asyncState)
        {
            // abortCallback is passed ahead of progress, the reverse of this method's own
            // parameter order, because the argument order here has to line up with the parameters
            // of Core.ConnectAsync, not with the APM signature.
            return TaskToApm.Begin(Core.ConnectAsync, channelId, request, abortCallback, progress, callback, asyncState);
        }

        /// <inheritdoc />
        public void CancelConnect(IAsyncResult asyncResult)
        {
			// Expects the IAsyncResult returned by BeginConnect, which is the same object that
			// EndConnect later receives.
			TaskToApm.Cancel(asyncResult);
        }

        /// <inheritdoc />
        public Cynorix.Communication.ConnectResponse EndConnect(IAsyncResult asyncResult)
        {
			return TaskToApm.End<Cynorix.Communication.ConnectResponse>(asyncResult);
        }

        /// <inheritdoc />
        public IAsyncResult BeginCommunicationRequest(string channelId, FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            // The progress callback is typed with FdtList<TransactionResponse>, the same type that
            // EndCommunicationRequest returns.
            return TaskToApm.Begin(Core.CommunicationRequestAsync, channelId, request, communicationReference, progress, callback, asyncState);
        }

        /// <inheritdoc />
        public void CancelCommunicationRequest(IAsyncResult asyncResult)
        {
            TaskToApm.Cancel(asyncResult);
        }

        /// <inheritdoc />
        public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
        {
            return TaskToApm.End<FdtList<TransactionResponse>>(asyncResult);
        }

        /// <inheritdoc />
        public IAsyncResult BeginDisconnect(string channelId, Cynorix.Communication.DisconnectRequest request, Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Disconnect takes no abort callback, and this class has no cancel method for it, so a
            // started disconnect can only be finished through EndDisconnect.
            return TaskToApm.Begin(Core.DisconnectAsync, channelId, request, progress, callback, asyncState);
        }

        /// <inheritdoc />
        public Cynorix.Communication.DisconnectResponse EndDisconnect(IAsyncResult asyncResult)
        {
            return TaskToApm.End<Cynorix.Communication.DisconnectResponse>(asyncResult);
        }
    }
}
