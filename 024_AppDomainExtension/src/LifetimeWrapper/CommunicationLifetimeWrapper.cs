/*
 * Implements ICommunication by forwarding connect, transaction and disconnect calls to a
 * CommunicationProxy in the Begin/Cancel/End asynchronous pattern. Every IAsyncResult comes from
 * the proxy and is handed back unchanged. A caller must therefore pass the object returned by a
 * Begin call to the matching Cancel or End call here, which gives it to the same proxy. The
 * wrapper adds no state and no checks.
 */
using System;
using Fdt;
using Cynorix.Communication;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class CommunicationLifetimeWrapper : LifetimeWrapperBase<CommunicationProxy>, ICommunication
    {
        internal CommunicationLifetimeWrapper(CommunicationProxy proxy)
            : base(proxy)
        {
        }
        /// <summary>
        /// Callbacks and asyncState go to the proxy untouched, so they run however and wherever the
        /// proxy invokes them.
        /// </summary>
        public IAsyncResult BeginConnect(ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginConnect(request, abortCallback, progress, callback, asyncState);
        }
        public void CancelConnect(IAsyncResult asyncResult)
        {
            Proxy.CancelConnect(asyncResult);
        }
        public ConnectResponse EndConnect(IAsyncResult asyncResult)
        {
            return Proxy.EndConnect(asyncResult);
        }
        /// <summary>
        /// communicationReference is forwarded as is; this wrapper does not link it to an earlier
        /// connect.
        /// </summary>
        public IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginCommunicationRequest(request, communicationReference, progress, callback, asyncState);
        }
        public void CancelCommunicationRequest(IAsyncResult asyncResult)
        {
            Proxy.CancelCommunicationRequest(asyncResult);
        }
        public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
        {
            return Proxy.EndCommunicationRequest(asyncResult);
        }
        /// <summary>
        /// Disconnect offers no Cancel method here, unlike connect and communication requests.
        /// </summary>
        public IAsyncResult BeginDisconnect(DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginDisconnect(request, progress, callback, asyncState);
        }
        public DisconnectResponse EndDisconnect(IAsyncResult asyncResult)
        {
            return Proxy.EndDisconnect(asyncResult);
        }
    }
}
