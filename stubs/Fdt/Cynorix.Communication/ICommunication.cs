// Stand-in for the FDT 2 standard's Cynorix.Communication.ICommunication interface.
using System;
using Fdt;

namespace Cynorix.Communication
{
    public interface ICommunication
    {
        IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState);
        IAsyncResult BeginConnect(ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState);
        IAsyncResult BeginDisconnect(DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelCommunicationRequest(IAsyncResult asyncResult);
        void CancelConnect(IAsyncResult asyncResult);
        FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult);
        ConnectResponse EndConnect(IAsyncResult asyncResult);
        DisconnectResponse EndDisconnect(IAsyncResult asyncResult);
    }
}
