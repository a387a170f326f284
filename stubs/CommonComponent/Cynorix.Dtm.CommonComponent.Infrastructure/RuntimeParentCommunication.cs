// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{

    /// <summary>
    /// The parent channel the runtime gives a child DTM: it forwards the child's calls to the parent's
    /// channel and moves the child's online state the way the frame does (connected: checking the device;
    /// expected device: online; disconnected: standby; aborted: disturbed).
    /// </summary>
    public class RuntimeParentCommunication : IParentCommunication
    {
        private readonly DtmRuntimeInformation _child;
        private readonly IChildCommunication _parent;
        private readonly string _channelId;

        public RuntimeParentCommunication(DtmRuntimeInformation child, IChildCommunication parent, string channelId)
        {
            _child = child;
            _parent = parent;
            _channelId = channelId;
        }

        public IAsyncResult BeginConnect(ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback, AsyncCallback callback, object asyncState)
        {
            AbortCallback onAbort = message =>
            {
                _child.DtmOnlineState = Cynorix.Dtm.OnlineState.NotConnectedDisturbed;
                abortCallback?.Invoke(message);
            };
            return _parent.BeginConnect(_channelId, request, progress, onAbort, callback, asyncState);
        }

        public IAsyncResult BeginConnect(ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return BeginConnect(request, progress, abortCallback, callback, asyncState);
        }

        public void CancelConnect(IAsyncResult asyncResult)
        {
            throw new NotSupportedException("The runtime's parent channel cannot cancel a connect.");
        }

        public void CancelCommunicationRequest(IAsyncResult asyncResult)
        {
            throw new NotSupportedException("The runtime's parent channel cannot cancel a communication request.");
        }

        public ConnectResponse EndConnect(IAsyncResult asyncResult)
        {
            var response = _parent.EndConnect(asyncResult);
            _child.DtmOnlineState = response != null ? Cynorix.Dtm.OnlineState.ConnectedCheckingDevice : Cynorix.Dtm.OnlineState.NotConnectedDisturbed;
            return response;
        }

        public IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> requests, Guid communicationReference,
            ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            return _parent.BeginCommunicationRequest(_channelId, requests, communicationReference, progress, callback, asyncState);
        }

        public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult) => _parent.EndCommunicationRequest(asyncResult);

        public IAsyncResult BeginDisconnect(DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            _child.DtmOnlineState = Cynorix.Dtm.OnlineState.Disconnecting;
            return _parent.BeginDisconnect(_channelId, request, progress, callback, asyncState);
        }

        public DisconnectResponse EndDisconnect(IAsyncResult asyncResult)
        {
            var response = _parent.EndDisconnect(asyncResult);
            _child.DtmOnlineState = Cynorix.Dtm.OnlineState.NotConnectedStandby;
            return response;
        }

        public void SetDeviceTypeCheckResult(Cynorix.Dtm.DeviceTypeCheckResult result)
        {
            var expected = result == Cynorix.Dtm.DeviceTypeCheckResult.ExpectedDevice || result == Cynorix.Dtm.DeviceTypeCheckResult.Supported
                || result == Cynorix.Dtm.DeviceTypeCheckResult.TypeMatched || result == Cynorix.Dtm.DeviceTypeCheckResult.Identical;
            _child.DtmOnlineState = expected ? Cynorix.Dtm.OnlineState.ConnectedOnline : Cynorix.Dtm.OnlineState.NotConnectedDisturbed;
        }
    }
}
