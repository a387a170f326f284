/*
 * Wraps a real IDtmUiMessaging so that UI messaging can be driven across the marshalling boundary.
 * Values leaving the real object, such as the UI message types and the payloads of its events, are
 * packed into parameter carriers with ParameterCarrierFactory. Events are relayed lazily: the
 * marshaller subscribes to the real object only while at least one remoteable handler is attached,
 * and its private Raise methods forward each notification. Sending messages is an asynchronous
 * Begin and End pair with a Cancel, all delegated through base class helpers.
 */
using Fdt;
using Cynorix.Dtm;
using Fdt.Frame.Storage;

using AppDomainExtension.Marshaller;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;


namespace AppDomainExtension
{
    internal class DtmUiMessagingMarshaller : MarshallerBase<IDtmUiMessaging>, IDtmUiMessagingRemoteable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        internal DtmUiMessagingMarshaller(IDtmUiMessaging realObject)
            : base(realObject)
        {
        }

        /// <summary>
        /// A new carrier is built on each read. DtmProxy reads this property through its marshaller
        /// and loads the result with MessageTypeLoader.
        /// </summary>
        public AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.DtmMessageTypes> UiMessageTypes
        {
            get
            {
                return ParameterCarrierFactory.Create(this.RealObject.UiMessageTypes);
            }
        }

        /// <summary>
        /// The first remoteable handler causes one subscription of RaiseTransactionStarted on the
        /// real object. Removing the last handler detaches it, because a new delegate over the same
        /// method and instance compares equal. The three events below use the same scheme.
        /// </summary>
        public event TransactionStartedEventHandlerRemoteable TransactionStarted
        {
            add
            {
                 if (_transactionStartedEventHandlerRemoteable == null)
                {
                    RealObject.TransactionStarted += new TransactionStartedEventHandler(RaiseTransactionStarted);
                }

                _transactionStartedEventHandlerRemoteable += value;
            }
            remove
            {
                _transactionStartedEventHandlerRemoteable -= value;

                if (_transactionStartedEventHandlerRemoteable == null)
                {
                    RealObject.TransactionStarted -= new TransactionStartedEventHandler(RaiseTransactionStarted);
                }
            }
        }

        public event TransactionCommittedEventHandlerRemoteable TransactionCommitted
        {
            add
            {
                if (_transactionCommittedEventHandlerRemoteable == null)
                {
                    RealObject.TransactionCommitted += new TransactionCommittedEventHandler(RaiseTransactionCommitted);
                }

                _transactionCommittedEventHandlerRemoteable += value;
            }
            remove
            {
                _transactionCommittedEventHandlerRemoteable -= value;

                if (_transactionCommittedEventHandlerRemoteable == null)
                {
                    RealObject.TransactionCommitted -= new TransactionCommittedEventHandler(RaiseTransactionCommitted);
                }
            }
        }

        public event TransactionClosedEventHandlerRemoteable TransactionClosed
        {
            add
            {
                if (_transactionClosedEventHandlerRemoteable == null)
                {
                    RealObject.TransactionClosed += new TransactionClosedEventHandler(RaiseTransactionClosed);
                }

                _transactionClosedEventHandlerRemoteable += value;
            }
            remove
            {
                _transactionClosedEventHandlerRemoteable -= value;

                if (_transactionClosedEventHandlerRemoteable == null)
                {
                    RealObject.TransactionClosed -= new TransactionClosedEventHandler(RaiseTransactionClosed);
                }
            }
        }

        public event DtmUiEventOccuredEventHandlerRemoteable DtmSpecificEventOccured
        {
            add
            {
                if (_dtmUiEventOccuredEventHandlerRemoteable == null)
                {
                    RealObject.DtmSpecificEventOccured += new DtmUiEventOccuredEventHandler(RaiseDtmSpecificEventOccured);
                }

                _dtmUiEventOccuredEventHandlerRemoteable += value;
            }
            remove
            {
                _dtmUiEventOccuredEventHandlerRemoteable -= value;

                if (_dtmUiEventOccuredEventHandlerRemoteable == null)
                {
                    RealObject.DtmSpecificEventOccured -= new DtmUiEventOccuredEventHandler(RaiseDtmSpecificEventOccured);
                }
            }
        }

        #region backwards calls
        /// <summary>
        /// Called by the real object. There are no arguments to wrap, so the remoteable handlers
        /// are invoked directly when any are attached.
        /// </summary>
        private void RaiseTransactionStarted()
        {
            if (_transactionStartedEventHandlerRemoteable != null)
            {
                _transactionStartedEventHandlerRemoteable();
            }
        }
        /// <summary>
        /// Remoteable handler list. Null means this marshaller has no subscription on the real
        /// object's TransactionStarted.
        /// </summary>
        private TransactionStartedEventHandlerRemoteable _transactionStartedEventHandlerRemoteable;
        
        /// <summary>
        /// The list of changed subsets is wrapped in a carrier before the remoteable handlers
        /// receive it.
        /// </summary>
        private void RaiseTransactionCommitted(FdtList<DataSubsetInfo> subsetsChanged)
        {
            if (_transactionCommittedEventHandlerRemoteable != null)
            {
                _transactionCommittedEventHandlerRemoteable(ParameterCarrierFactory.Create(subsetsChanged));
            }
        }
        private TransactionCommittedEventHandlerRemoteable _transactionCommittedEventHandlerRemoteable;

        private void RaiseTransactionClosed()
        {
            if (_transactionClosedEventHandlerRemoteable != null)
            {
                _transactionClosedEventHandlerRemoteable();
            }
        }
        private TransactionClosedEventHandlerRemoteable _transactionClosedEventHandlerRemoteable;

        /// <summary>
        /// Works like the commit relay, but wraps the list of event messages instead.
        /// </summary>
        private void RaiseDtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            if (_dtmUiEventOccuredEventHandlerRemoteable != null)
            {
                _dtmUiEventOccuredEventHandlerRemoteable(ParameterCarrierFactory.Create(eventMessages));
            }
        }
        private DtmUiEventOccuredEventHandlerRemoteable _dtmUiEventOccuredEventHandlerRemoteable; 
        #endregion

        /// <summary>
        /// The type arguments name the request and response lists explicitly. InvokeBegin from
        /// MarshallerBase receives the real BeginSendMessages with the request carrier, progress
        /// holder, callback holder and state carrier, and it returns the carrier for the started
        /// call.
        /// </summary>
        public CalleAsyncResultCarrier BeginSendMessages(ParameterCarrier<FdtList<DtmRequestMessage>> requests, CallerFdtProgressCallbackHolder<FdtList<DtmResponseMessage>> progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return InvokeBegin<FdtList<DtmRequestMessage>, FdtList<DtmResponseMessage>>(this.RealObject.BeginSendMessages, requests, progress, callback, asyncState);
        }

        /// <summary>
        /// Takes the carrier returned by BeginSendMessages and hands the real CancelSendMessages to
        /// InvokeCancel.
        /// </summary>
        public void CancelSendMessages(CalleAsyncResultCarrier asyncResult)
        {
            InvokeCancel(this.RealObject.CancelSendMessages, asyncResult);
        }

        /// <summary>
        /// Completes the call started by BeginSendMessages with the same carrier, and returns the
        /// response list as the ParameterCarrier produced by InvokeEnd.
        /// </summary>
        public ParameterCarrier<FdtList<DtmResponseMessage>> EndSendMessages(CalleAsyncResultCarrier asyncResult)
        {
            return InvokeEnd(this.RealObject.EndSendMessages, asyncResult);
        }
    }
}
