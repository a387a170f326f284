// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.IChildCommunication, an interface of the DTM component runtime (only what the parts call).
using System;
using Cynorix.Communication;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    public interface IChildCommunication
    {
        IAsyncResult BeginConnect(string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback, AsyncCallback callback, object asyncState);
        void CancelConnect(IAsyncResult asyncResult);
        ConnectResponse EndConnect(IAsyncResult asyncResult);
        IAsyncResult BeginCommunicationRequest(string channelId, FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState);
        void CancelCommunicationRequest(IAsyncResult asyncResult);
        FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult);
        IAsyncResult BeginDisconnect(string channelId, DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState);
        DisconnectResponse EndDisconnect(IAsyncResult asyncResult);
    }
}
