/*
 * Implements the asynchronous Begin/End pattern of IChildCommunication by wrapping each connect,
 * transaction and disconnect call in a ManualDtmOperation. Each operation is handed to the
 * injected operation controller under one shared group name, with the execution type given at
 * construction. The operation object doubles as the IAsyncResult returned to the caller, and the
 * matching End and Cancel methods cast it back to the same operation type to read its result or
 * cancel it. The actual work lives in the three abstract methods, which receive the operation
 * object and, for connect and transaction, the cancellation token.
 */
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using System;

namespace SydaRio.DtmManager.Communication
{
    public abstract class ChildCommunicationBase : IChildCommunication
    {
        /// <summary>
        /// Every operation this class starts is filed under this one group name.
        /// </summary>
        private const string ChildCommunicationGroup = "ChildCommunication";
        private readonly DtmOperationExecutionType _operationExecutionType;
        private readonly IDtmOperationController _scheduler;

        protected ChildCommunicationBase(IDtmOperationController scheduler, DtmOperationExecutionType operationExecutionType)
        {
            _scheduler = scheduler;
            _operationExecutionType = operationExecutionType;
        }

        /// <summary>
        /// The arguments are captured by the lambda, so the subclass's Connect sees them only when
        /// the controller runs the operation.
        /// </summary>
        IAsyncResult IChildCommunication.BeginConnect(string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation<ConnectResponse>(
                "Connect",
                (ManualDtmOperation<ConnectResponse> currentOperation, DtmOperationCancellationToken token) => Connect(currentOperation, token, channelId, request, progress, abortCallback),
                callback,
                asyncState);
            _scheduler.Start(ChildCommunicationGroup, operation, _operationExecutionType);
            // The returned object is the operation itself; EndConnect and CancelConnect rely on
            // getting exactly this object back.
            return operation;
        }

        void IChildCommunication.CancelConnect(IAsyncResult asyncResult)
        {
            // The cast checks the exact generic type, so a result from BeginCommunicationRequest
            // or BeginDisconnect passed here fails it and raises ArgumentException.
            var operation = asyncResult as ManualDtmOperation<ConnectResponse>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            operation.Cancel();
        }

        ConnectResponse IChildCommunication.EndConnect(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation<ConnectResponse>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            return operation.GetResult();
        }

        /// <summary>
        /// Receives the very operation object returned from BeginConnect, along with the
        /// cancellation token supplied when the operation runs.
        /// </summary>
        protected abstract void Connect(ManualDtmOperation<ConnectResponse> operation, DtmOperationCancellationToken cancellationToken, string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback);

        IAsyncResult IChildCommunication.BeginCommunicationRequest(string channelId, FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            // Same scheme as connect, but the operation is typed on the response list and named
            // Transaction; communicationReference is passed through unchanged.
            var operation = new ManualDtmOperation<FdtList<TransactionResponse>>(
                "Transaction",
                (ManualDtmOperation<FdtList<TransactionResponse>> currentOperation, DtmOperationCancellationToken token) => Transaction(currentOperation, token, channelId, request, communicationReference, progress),
                callback,
                asyncState);
            _scheduler.Start(ChildCommunicationGroup, operation, _operationExecutionType);
            return operation;
        }

        void IChildCommunication.CancelCommunicationRequest(IAsyncResult asyncResult)
        {
            // Only results of BeginCommunicationRequest pass this cast; anything else raises
            // ArgumentException.
            var operation = asyncResult as ManualDtmOperation<FdtList<TransactionResponse>>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            operation.Cancel();
        }

        FdtList<TransactionResponse> IChildCommunication.EndCommunicationRequest(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation<FdtList<TransactionResponse>>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            return operation.GetResult();
        }
        protected abstract void Transaction(ManualDtmOperation<FdtList<TransactionResponse>> operation, DtmOperationCancellationToken cancellationToken, string channelId, FdtList<TransactionRequest> requests, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress);

        IAsyncResult IChildCommunication.BeginDisconnect(string channelId, DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Unlike connect and transaction, the disconnect delegate takes no cancellation token,
            // and this class offers no way to cancel a disconnect.
            var operation = new ManualDtmOperation<DisconnectResponse>(
                "Disconnect",
                (ManualDtmOperation<DisconnectResponse> currentOperation) => Disconnect(currentOperation, channelId, request, progress),
                callback,
                asyncState);
            _scheduler.Start(ChildCommunicationGroup, operation, _operationExecutionType);
            return operation;
        }

        DisconnectResponse IChildCommunication.EndDisconnect(IAsyncResult asyncResult)
        {
            // Same exact-type check as the other End methods, against the disconnect operation
            // type.
            var operation = asyncResult as ManualDtmOperation<DisconnectResponse>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            return operation.GetResult();
        }

        /// <summary>
        /// Receives the operation returned by BeginDisconnect but no token, so it has no
        /// cancellation signal to observe.
        /// </summary>
        protected abstract void Disconnect(ManualDtmOperation<DisconnectResponse> operation, string channelId, DisconnectRequest request, ProgressCallback progress);
    }
}
