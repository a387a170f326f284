/*
 * Wraps an ICommunication so that its three asynchronous operations (communication requests,
 * connect and disconnect) follow the begin, cancel, end pattern through async call interactors.
 * Each Begin method creates an interactor, starts the wrapped Begin call through it and returns
 * the interactor as the IAsyncResult. Cancel and End methods turn that object back into an
 * interactor with CheckAsyncResult, and End methods then read the typed response and dispose the
 * interactor. Disconnect has no cancel method here.
 */
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using Fdt;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type ICommunication.
    /// </summary>
    internal class CommunicationInteractor : Interactor<ICommunication>, ICommunication
    {
#region ICommunication Members
        public IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            // The interactor is created with a null ProgressCallback. The typed progress callback
            // for transaction responses is given only to BeginXyzPga, together with the request
            // list and the communication reference.
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzPga<FdtList<TransactionRequest>, Guid, FdtList<TransactionResponse>>(WrappedObject.BeginCommunicationRequest, request, communicationReference, progress, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginConnect(ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // The abort callback goes only to BeginXyzApa. The factory receives just progress,
            // callback and state.
            interactor.BeginXyzApa<ConnectRequest>(WrappedObject.BeginConnect, request, abortCallback, progress, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginDisconnect(DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            interactor.BeginXyzPa<DisconnectRequest>(WrappedObject.BeginDisconnect, request, progress, callback, asyncState);
            return interactor;
        }

        public void CancelCommunicationRequest(IAsyncResult asyncResult)
        {
            // Cancel resolves the interactor from the handle and cancels through the wrapped
            // CancelCommunicationRequest. The interactor is not disposed here; disposal happens
            // only in the End methods.
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelCommunicationRequest);
        }

        public void CancelConnect(IAsyncResult asyncResult)
        {
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelConnect);
        }

        public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // The response type matches the third type argument of the Pga call in
            // BeginCommunicationRequest, which is FdtList<TransactionResponse>.
            FdtList<TransactionResponse> result = interactor.EndXyz<FdtList<TransactionResponse>>(WrappedObject.EndCommunicationRequest);
            interactor.Dispose();
            return result;
        }

        public ConnectResponse EndConnect(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            ConnectResponse result = interactor.EndXyz<ConnectResponse>(WrappedObject.EndConnect);
            interactor.Dispose();
            return result;
        }

        public DisconnectResponse EndDisconnect(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // As in the other End methods, disposal comes after the response is read and before it
            // is returned.
            DisconnectResponse result = interactor.EndXyz<DisconnectResponse>(WrappedObject.EndDisconnect);
            interactor.Dispose();
            return result;
        }


#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }
        #endregion
    }
}
