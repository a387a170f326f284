/*
 * Presents a remote UI messaging object as a local IDtmUiMessaging. Message sending goes through
 * the marshaller's Begin/Cancel/End methods, and four events are relayed from the marshaller to
 * local handlers. Each event keeps its own local delegate and is wired to the marshaller only
 * while that delegate has at least one handler. The marshaller therefore sees a single
 * subscription per event, however many local handlers exist.
 */
namespace AppDomainExtension
{
	using AppDomainExtension.Proxy;
	using AppDomainExtension.Marshaller;
	using AppDomainExtension.Carriers.AsyncResult;
	using AppDomainExtension.Carriers.FdtProgress;
	using AppDomainExtension.Carriers.Parameter;
	using AppDomainExtension.Carriers.AsyncCallback;
	using System;
	using Fdt;
	using Cynorix.Dtm;

	internal class DtmUiMessagingProxy : ProxyBase<IDtmUiMessagingRemoteable>, IDtmUiMessaging
	{
		/// <summary>
		/// Local handler chains, one per event; a null field means the proxy is not subscribed to
		/// the matching marshaller event.
		/// </summary>
		TransactionStartedEventHandler _transactionStartedEventHandler;
		TransactionCommittedEventHandler _transactionCommittedEventHandler;
		TransactionClosedEventHandler _transactionClosedEventHandler;
		DtmUiEventOccuredEventHandler _dtmUiEventOccuredEventHandler;

		public event TransactionStartedEventHandler TransactionStarted
		{
			add		
			{
				// The proxy subscribes to the marshaller only for the first handler. Adding two
				// handlers subscribes RaiseTransactionStarted once, and the second add only grows
				// the local chain.
				if (_transactionStartedEventHandler == null)
				{
					Marshaller.TransactionStarted += RaiseTransactionStarted;
				}
				_transactionStartedEventHandler += value;
			}
			remove		
			{
				_transactionStartedEventHandler -= value;
				// The proxy unsubscribes from the marshaller once the last local handler is gone.
				// With two handlers, the first removal keeps the subscription and the second drops
				// it.
				if (_transactionStartedEventHandler == null)
				{
					Marshaller.TransactionStarted -= RaiseTransactionStarted;
				}
			}
		}


		public event TransactionCommittedEventHandler TransactionCommitted
		{
			add		
			{
				if (_transactionCommittedEventHandler == null)
				{
					Marshaller.TransactionCommitted += RaiseTransactionCommitted;
				}
				_transactionCommittedEventHandler += value;
			}
			remove		
			{
				_transactionCommittedEventHandler -= value;
				if (_transactionCommittedEventHandler == null)
				{
					Marshaller.TransactionCommitted -= RaiseTransactionCommitted;
				}
			}
		}


		public event TransactionClosedEventHandler TransactionClosed
		{
			add		
			{
				if (_transactionClosedEventHandler == null)
				{
					Marshaller.TransactionClosed += RaiseTransactionClosed;
				}
				_transactionClosedEventHandler += value;
			}
			remove		
			{
				_transactionClosedEventHandler -= value;
				if (_transactionClosedEventHandler == null)
				{
					Marshaller.TransactionClosed -= RaiseTransactionClosed;
				}
			}
		}


		public event DtmUiEventOccuredEventHandler DtmSpecificEventOccured
		{
			add		
			{
				if (_dtmUiEventOccuredEventHandler == null)
				{
					Marshaller.DtmSpecificEventOccured += RaiseDtmSpecificEventOccured;
				}
				_dtmUiEventOccuredEventHandler += value;
			}
			remove		
			{
				_dtmUiEventOccuredEventHandler -= value;
				if (_dtmUiEventOccuredEventHandler == null)
				{
					Marshaller.DtmSpecificEventOccured -= RaiseDtmSpecificEventOccured;
				}
			}
		}

		internal DtmUiMessagingProxy(IDtmUiMessagingRemoteable marshaller)
			: base(marshaller)
		{
		}

		public DtmMessageTypes UiMessageTypes
		{
			// The marshaller returns a carrier, and the base helper SafeGet yields the plain
			// DtmMessageTypes from it.
			get { return SafeGet(Marshaller.UiMessageTypes); }
		}

		public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requests, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
		{
			return InvokeBegin(Marshaller.BeginSendMessages, requests, progress, callback, asyncState);
		}

		public void CancelSendMessages(IAsyncResult asyncResult)
		{
			InvokeCancel(Marshaller.CancelSendMessages, asyncResult );
		}

		public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
		{
			return InvokeEnd(Marshaller.EndSendMessages, asyncResult);
		}

		/// <summary>
		/// These handlers are registered with the marshaller. Each one re-raises the event on the
		/// local chain and does nothing when that chain is empty.
		/// </summary>
		void RaiseTransactionStarted()
		{
			if (_transactionStartedEventHandler != null)
			{
				_transactionStartedEventHandler();
			}
		}

		void RaiseTransactionCommitted(ParameterCarrier<FdtList<Fdt.Frame.Storage.DataSubsetInfo>> subsetsChanged)
		{
			if (_transactionCommittedEventHandler != null)
			{
				// The changed subsets arrive wrapped in a carrier and are unwrapped with SafeGet
				// before local handlers see them.
				_transactionCommittedEventHandler(SafeGet( subsetsChanged ));
			}
		}

		void RaiseTransactionClosed()
		{
			if (_transactionClosedEventHandler != null)
			{
				_transactionClosedEventHandler();
			}
		}

		void RaiseDtmSpecificEventOccured(ParameterCarrier<FdtList<DtmEventMessage>> eventMessages)
		{
			if (_dtmUiEventOccuredEventHandler != null)
			{
				_dtmUiEventOccuredEventHandler(SafeGet( eventMessages));
			}
		}
	}
}
