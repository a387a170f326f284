// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    /// <summary>The communication a DTM reaches its device through (its parent's channel).</summary>
    public interface IParentCommunication
    {
        IAsyncResult BeginConnect(ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback, AsyncCallback callback, object asyncState);

        ConnectResponse EndConnect(IAsyncResult asyncResult);

        IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> requests, Guid communicationReference,
            ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState);

        FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult);

        IAsyncResult BeginDisconnect(DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState);

        DisconnectResponse EndDisconnect(IAsyncResult asyncResult);

        /// <summary>Tells the runtime whether the connected device is the expected one; it then sets the online state.</summary>
        void SetDeviceTypeCheckResult(DeviceTypeCheckResult result);
    }
}
