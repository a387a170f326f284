/*
 * Works in the reverse direction: implements IDtmMessaging over an IDtmMessagingRemoteable,
 * unwrapping carriers with SafeGet and passing plain arguments to the marshaller through base
 * helpers.
 */
#pragma warning disable 1591
namespace AppDomainExtension
{
	internal class DtmMessagingProxy : AppDomainExtension.Proxy.ProxyBase<IDtmMessagingRemoteable>, Cynorix.Dtm.IDtmMessaging
	{
		internal DtmMessagingProxy(IDtmMessagingRemoteable marshaller) : base(marshaller)
		{
		}

		public Cynorix.Dtm.DtmMessageTypes PrivateMessageTypes {
			get
			{
				return SafeGet(Marshaller.PrivateMessageTypes);
			}
		}

		public System.IAsyncResult BeginSendMessages(Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage> requests, Fdt.ProgressCallback<Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>> progress, System.AsyncCallback callback, object asyncState)
		{
			// InvokeBegin's result is cast to IAsyncResult. That same object is what
			// CancelSendMessages and EndSendMessages take.
			return (System.IAsyncResult)InvokeBegin(Marshaller.BeginSendMessages, requests, progress, callback, asyncState);
		}

		public void CancelSendMessages(System.IAsyncResult asyncResult)
		{
			InvokeCancel(Marshaller.CancelSendMessages, asyncResult );
		}

		public Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage> EndSendMessages(System.IAsyncResult asyncResult)
		{
			return InvokeEnd(Marshaller.EndSendMessages, asyncResult);
		}
	}
}
#pragma warning restore 1591
