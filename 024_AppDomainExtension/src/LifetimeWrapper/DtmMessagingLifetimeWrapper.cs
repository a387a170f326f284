/*
 * Exposes a DtmMessagingProxy as an IDtmMessaging by forwarding the message-type property and the
 * Begin/Cancel/End send calls to the proxy. Lists of requests and responses pass through
 * unchanged. The IAsyncResult from BeginSendMessages is the object the caller later hands to
 * CancelSendMessages or EndSendMessages.
 */
using System;
using Fdt;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class DtmMessagingLifetimeWrapper : LifetimeWrapperBase<DtmMessagingProxy>, Cynorix.Dtm.IDtmMessaging
    {
        internal DtmMessagingLifetimeWrapper(DtmMessagingProxy proxy)
            : base(proxy)
        {
        }

        public Cynorix.Dtm.DtmMessageTypes PrivateMessageTypes
        {
            get { return this.Proxy.PrivateMessageTypes; }
        }

        public IAsyncResult BeginSendMessages(Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage> requests, Fdt.ProgressCallback<Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            // The progress callback takes a list of response messages, so partial responses can
            // reach the caller before EndSendMessages returns the final list.
            return this.Proxy.BeginSendMessages(requests, progress, callback, asyncState);
        }

        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            this.Proxy.CancelSendMessages(asyncResult);
        }

        public Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            return this.Proxy.EndSendMessages(asyncResult);
        }
    }
}
