// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.IParentCommunication, an interface of the DTM component runtime (only what the parts call).
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    public interface IParentCommunication
    {
        IAsyncResult BeginConnect(ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelConnect(IAsyncResult asyncResult);
        ConnectResponse EndConnect(IAsyncResult asyncResult);
        IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState);
        void CancelCommunicationRequest(IAsyncResult asyncResult);
        FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult);
        IAsyncResult BeginDisconnect(DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState);
        DisconnectResponse EndDisconnect(IAsyncResult asyncResult);
        void SetDeviceTypeCheckResult(DeviceTypeCheckResult result);
    }
}
