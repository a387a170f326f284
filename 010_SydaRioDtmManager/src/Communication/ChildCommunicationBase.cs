/*
 * Maps the Begin/Cancel/End pattern of IChildCommunication onto scheduled DTM operations. Each
 * Begin method wraps a call to a protected method in a ManualDtmOperation, starts it through the
 * injected controller and returns that operation as the IAsyncResult. Every start uses one shared
 * group name and the execution type given at construction. The matching Cancel and End methods
 * cast the IAsyncResult back to the same operation type and forward to Cancel or GetResult.
 * Subclasses do the actual connect, disconnect and transaction work, and transaction progress
 * passes through a wrapper that clones intermediate results.
 */
namespace SydaRio.DtmManager.Communication
{
    using System;

    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Contract.Topology;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

    public abstract class ChildCommunicationBase : IChildCommunication
    {
        /// <summary>
        /// Every operation this class starts, whether connect, transaction or disconnect, is
        /// registered under this one group name.
        /// </summary>
        private const string ChildCommunicationGroup = "ChildCommunication";

        private readonly IDtmOperationController _scheduler;
        /// <summary>
        /// Passed unchanged to every Start call, so all operations of one instance run with the
        /// same execution type.
        /// </summary>
        private readonly DtmOperationExecutionType _operationExecutionType;

        protected ChildCommunicationBase(IDtmOperationController scheduler, DtmOperationExecutionType operationExecutionType)
        {
            _scheduler = scheduler;
            _operationExecutionType = operationExecutionType;
        }

        /// <summary>
        /// The arguments are captured in the lambda and reach Connect only when the scheduler runs
        /// the operation, together with the operation itself and its cancellation token.
        /// </summary>
        IAsyncResult IChildCommunication.BeginConnect(string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback, AsyncCallback callback, object asyncState)
        {
            ManualDtmOperation<ConnectResponse> operation = new ManualDtmOperation<ConnectResponse>("Connect", (o, token) => Connect(o, token, channelId, request, progress, abortCallback), callback, asyncState);
            _scheduler.Start(ChildCommunicationGroup, operation, _operationExecutionType);
            return operation;
        }

        void IChildCommunication.CancelConnect(IAsyncResult asyncResult)
        {
            ManualDtmOperation<ConnectResponse> operation = asyncResult as ManualDtmOperation<ConnectResponse>;
            // Testing with is rather than for null also rejects a null asyncResult, which throws
            // ArgumentException here. An IAsyncResult from another Begin method, such as a
            // transaction, fails the same way because its operation has a different result type.
            if(!(asyncResult is ManualDtmOperation<ConnectResponse>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            operation.Cancel();
        }

        ConnectResponse IChildCommunication.EndConnect(IAsyncResult asyncResult)
        {
            // Accepts only a ManualDtmOperation<ConnectResponse>, in practice the object
            // BeginConnect returned, and hands back what its GetResult yields.
            ManualDtmOperation<ConnectResponse> operation = asyncResult as ManualDtmOperation<ConnectResponse>;
            if(!(asyncResult is ManualDtmOperation<ConnectResponse>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            return operation.GetResult();
        }

        IAsyncResult IChildCommunication.BeginCommunicationRequest(string channelId, FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            // The work runs through DoTransaction rather than calling Transaction directly, so
            // that a caller's progress callback is wrapped before the subclass sees it.
            ManualDtmOperation<FdtList<TransactionResponse>> operation = new ManualDtmOperation<FdtList<TransactionResponse>>("Transaction", (o, token) => DoTransaction(o, token, channelId, request, communicationReference, progress), callback, asyncState);
            _scheduler.Start(ChildCommunicationGroup, operation, _operationExecutionType);
            return operation;
        }

        void IChildCommunication.CancelCommunicationRequest(IAsyncResult asyncResult)
        {
            ManualDtmOperation<FdtList<TransactionResponse>> operation = asyncResult as ManualDtmOperation<FdtList<TransactionResponse>>;
            // Same type test as for connect: a null or an IAsyncResult of another operation kind
            // raises ArgumentException.
            if(!(asyncResult is ManualDtmOperation<FdtList<TransactionResponse>>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            operation.Cancel();
        }

        FdtList<TransactionResponse> IChildCommunication.EndCommunicationRequest(IAsyncResult asyncResult)
        {
            ManualDtmOperation<FdtList<TransactionResponse>> operation = asyncResult as ManualDtmOperation<FdtList<TransactionResponse>>;
            if(!(asyncResult is ManualDtmOperation<FdtList<TransactionResponse>>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            return operation.GetResult();
        }

        IAsyncResult IChildCommunication.BeginDisconnect(string channelId, DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Unlike connect and transaction, the disconnect delegate takes no cancellation token,
            // and this class has no Cancel method for it.
            ManualDtmOperation<DisconnectResponse> operation = new ManualDtmOperation<DisconnectResponse>("Disconnect", o => Disconnect(o, channelId, request, progress), callback, asyncState);
            _scheduler.Start(ChildCommunicationGroup, operation, _operationExecutionType);
            return operation;
        }

        DisconnectResponse IChildCommunication.EndDisconnect(IAsyncResult asyncResult)
        {
            ManualDtmOperation<DisconnectResponse> operation = asyncResult as ManualDtmOperation<DisconnectResponse>;
            if(!(asyncResult is ManualDtmOperation<DisconnectResponse>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            return operation.GetResult();
        }

        protected abstract void Connect(ManualDtmOperation<ConnectResponse> operation, DtmOperationCancellationToken cancellationToken, string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback);

        protected abstract void Disconnect(ManualDtmOperation<DisconnectResponse> operation, string channelId, DisconnectRequest request, ProgressCallback progress);

        /// <summary>
        /// When called from DoTransaction, progress is either null or the cloning wrapper built
        /// there, never the caller's callback itself. Implementations must therefore accept a null
        /// progress.
        /// </summary>
        protected abstract void Transaction(ManualDtmOperation<FdtList<TransactionResponse>> operation, DtmOperationCancellationToken cancellationToken, string channelId, FdtList<TransactionRequest> requests, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress);

        private void DoTransaction(ManualDtmOperation<FdtList<TransactionResponse>> operation, DtmOperationCancellationToken cancellationToken, string channelId, FdtList<TransactionRequest> requests, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress)
        {
            // With no caller callback there is nothing to wrap, so null is passed on and no
            // cloning happens.
            if(progress == null)
            {
                Transaction(operation, cancellationToken, channelId, requests, communicationReference, null);
                return;
            }

            // The wrapper closes over the caller's callback, so each progress report from the
            // subclass goes through CommunicationProgress first.
            Transaction(operation, cancellationToken, channelId, requests, communicationReference, (progressInfo, asyncState) => CommunicationProgress(progressInfo, asyncState, progress));
        }

        /// <summary>
        /// Replaces IntermediateResult on the same ProgressInfo object with its clone before
        /// forwarding, so the object the subclass passed in is changed too. A null progressInfo or
        /// a null intermediate result is forwarded as it is.
        /// </summary>
        private void CommunicationProgress(ProgressInfo<FdtList<TransactionResponse>> progressInfo, object asyncState, ProgressCallback<FdtList<TransactionResponse>> progressCallback)
        {
            if(progressInfo != null && progressInfo.IntermediateResult != null)
            {
                // Clone the results, so that the user will not be able to change the data of our internal responses.
                progressInfo.IntermediateResult = progressInfo.IntermediateResult.Clone();
            }

            progressCallback(progressInfo, asyncState);
        }
    }
}
