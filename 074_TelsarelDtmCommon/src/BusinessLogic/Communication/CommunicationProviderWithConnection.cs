/*
 * Implements ICommunicationProvider with no real connection behind it. Each Begin method wraps its
 * work in a DtmOperation and starts it as ModeDependent on the component's DtmOperation runner.
 * The matching End method reads the result back through the static End of the same operation type.
 * Transaction requests are answered by the injected handler, connections are freshly generated
 * Guids, and closing completes at once. The Cancel methods, IsDtmOnline and Release throw
 * NotSupportedException.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.Communication;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public sealed class CommunicationProviderWithConnection : ICommunicationProvider
    {
        /// <summary>
        /// Produces the response list for each request list handed to BeginCommunicationRequest.
        /// </summary>
        private readonly Func<FdtList<TransactionRequest>, FdtList<TransactionResponse>> _communicationHandler;
        private readonly IDtmComponent _dtmComponent;

        public CommunicationProviderWithConnection(IDtmComponent dtmComponent, Func<FdtList<TransactionRequest>, FdtList<TransactionResponse>> communicationHandler)
        {
            _dtmComponent = dtmComponent;
            _communicationHandler = communicationHandler;
        }

        /// <summary>
        /// Closing needs no work here: the manual operation marks itself completed as soon as it
        /// runs.
        /// </summary>
        public ManualDtmOperation BeginCloseConnection(Guid communicationReference, AsyncCallback callback)
        {
            var closeConnection = new ManualDtmOperation("CloseConnection", operation =>
            {
                operation.SetCompleted();
            }, callback);

            _dtmComponent.DtmOperation.Start(closeConnection, DtmOperationExecutionType.ModeDependent);

            return closeConnection;
        }

        /// <summary>
        /// The handler's return value becomes the operation result that EndCommunicationRequest
        /// returns.
        /// </summary>
        public IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            var communicationRequest = new DtmOperation<FdtList<TransactionResponse>>("CommunicationRequest", context => _communicationHandler(request), callback, asyncState);

            _dtmComponent.DtmOperation.Start(communicationRequest, DtmOperationExecutionType.ModeDependent);

            return communicationRequest;
        }

        public IAsyncResult BeginGetConnection(AsyncCallback callback, object asyncState)
        {
            // Each call generates a new Guid; no connection state is kept to check that reference
            // against later.
            var getConnection = new DtmOperation<Guid>("GetConnection", o => Guid.NewGuid(), callback, asyncState);

            _dtmComponent.DtmOperation.Start(getConnection, DtmOperationExecutionType.ModeDependent);

            return getConnection;
        }

        /// <summary>
        /// This overload does not use the progress callback and delegates to the two-argument
        /// version.
        /// </summary>
        public IAsyncResult BeginGetConnection(AsyncCallback callback, ProgressCallback progressCallback, object asyncState)
        {
            return BeginGetConnection(callback, asyncState);
        }

        public void CancelCommunicationRequest(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        public void CancelGetConnection(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {

        }

        public void EndCloseConnection(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// The generic type argument must match the one used in BeginCommunicationRequest so that
        /// End can read the typed result.
        /// </summary>
        public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
        {
            return DtmOperation<FdtList<TransactionResponse>>.End(asyncResult);
        }

        public Guid EndGetConnection(IAsyncResult asyncResult)
        {
            return DtmOperation<Guid>.End(asyncResult);
        }

        public bool IsDtmOnline()
        {
            throw new NotSupportedException();
        }

        public void Release()
        {
            throw new NotSupportedException();
        }
    }
}
