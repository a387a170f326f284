// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Communication;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{

    /// <summary>The communication a parent DTM (or a device behind the frame) offers the children on its channels.</summary>
    public interface IChildCommunication
    {
        IAsyncResult BeginConnect(string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback, AsyncCallback callback, object asyncState);

        void CancelConnect(IAsyncResult asyncResult);

        ConnectResponse EndConnect(IAsyncResult asyncResult);

        IAsyncResult BeginCommunicationRequest(string channelId, FdtList<TransactionRequest> request, Guid communicationReference,
            ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState);

        void CancelCommunicationRequest(IAsyncResult asyncResult);

        FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult);

        IAsyncResult BeginDisconnect(string channelId, DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState);

        DisconnectResponse EndDisconnect(IAsyncResult asyncResult);
    }
}
