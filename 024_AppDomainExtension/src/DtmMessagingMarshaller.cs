/*
 * Exposes an IDtmMessaging as IDtmMessagingRemoteable. The private message types leave in a
 * carrier, and sending messages is a Begin, Cancel and End trio, each handed with the real method
 * to the base helpers.
 */
#pragma warning disable 1591
namespace AppDomainExtension
{
	internal class DtmMessagingMarshaller : AppDomainExtension.Marshaller.MarshallerBase<Cynorix.Dtm.IDtmMessaging>, IDtmMessagingRemoteable
	{
		internal DtmMessagingMarshaller(Cynorix.Dtm.IDtmMessaging realObject) : base(realObject)
		{
		}

		public AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.DtmMessageTypes> PrivateMessageTypes {
			get
			{
				return AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<Cynorix.Dtm.DtmMessageTypes>(RealObject.PrivateMessageTypes);
			}
		}

		public AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginSendMessages(AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage>> requests, AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder<Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>> progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState)
		{
			return InvokeBegin(RealObject.BeginSendMessages, requests, progress, callback, asyncState);
		}

		/// <summary>
		/// Takes the same carrier that BeginSendMessages returned, so the helper can match it to
		/// the running send.
		/// </summary>
		public void CancelSendMessages(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult)
		{
			InvokeCancel(RealObject.CancelSendMessages, asyncResult);
		}

		/// <summary>
		/// The real response list comes back wrapped in a carrier rather than as a plain FdtList.
		/// </summary>
		public AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>> EndSendMessages(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult)
		{
			return InvokeEnd(RealObject.EndSendMessages, asyncResult);
		}

	}
}
#pragma warning restore 1591
