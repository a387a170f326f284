/*
 * Exposes a DtmUiMessagingProxy as an IDtmUiMessaging. It forwards message sending and relays four
 * proxy events to local subscribers. Each event keeps its handlers in a private field. A private
 * Raise method is hooked to the proxy when the first handler arrives and unhooked when the last
 * one leaves. The proxy therefore calls back into this wrapper only while someone is listening.
 * Sending messages uses the Begin/Cancel/End pattern, and the same IAsyncResult is passed through
 * each step.
 */
using System;
using Fdt;
using Fdt.Frame.Storage;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class DtmUiMessagingLifetimeWrapper : LifetimeWrapperBase<DtmUiMessagingProxy>, Cynorix.Dtm.IDtmUiMessaging
    {
        /// <summary>
        /// Each field holds the local handlers for one event. Null means no local subscriber, and
        /// no Raise method is then hooked to the proxy for that event.
        /// </summary>
        private Fdt.TransactionStartedEventHandler _transactionStartedEventHandler;
		private Fdt.TransactionCommittedEventHandler _transactionCommittedEventHandler;
		private Fdt.TransactionClosedEventHandler _transactionClosedEventHandler;
		private Cynorix.Dtm.DtmUiEventOccuredEventHandler _dtmUiEventOccuredEventHandler;

        //----------------------------------------------------------------------
        // Event: TransactionStarted
        //----------------------------------------------------------------------
        public event Fdt.TransactionStartedEventHandler TransactionStarted
        {
            // The proxy subscription is made only while the local list is still empty. Later
            // handlers are only combined into the field.
            add
            {
                if (_transactionStartedEventHandler == null)
                {
                    this.Proxy.TransactionStarted += RaiseTransactionStarted;
                }

                _transactionStartedEventHandler += value;
            }
            // Removes the handler, then unhooks RaiseTransactionStarted from the proxy once no
            // local handler is left.
            remove
            {
                _transactionStartedEventHandler -= value;
                if (_transactionStartedEventHandler == null)
                {
                    this.Proxy.TransactionStarted -= RaiseTransactionStarted;
                }
            }
        }
        //----------------------------------------------------------------------
        // Event: TransactionCommitted
        //----------------------------------------------------------------------
        public event Fdt.TransactionCommittedEventHandler TransactionCommitted
        {
            // The first local handler hooks RaiseTransactionCommitted to the proxy. After that,
            // handlers only join the local list.
            add
            {
                if (_transactionCommittedEventHandler == null)
                {
                    this.Proxy.TransactionCommitted += RaiseTransactionCommitted;
                }

                _transactionCommittedEventHandler += value;
            }
            // The proxy stays hooked until the last committed-transaction handler has been
            // removed.
            remove
            {
                _transactionCommittedEventHandler -= value;
                if (_transactionCommittedEventHandler == null)
                {
                    this.Proxy.TransactionCommitted -= RaiseTransactionCommitted;
                }
            }
        }
        //----------------------------------------------------------------------
        // Event: TransactionClosed
        //----------------------------------------------------------------------
        public event Fdt.TransactionClosedEventHandler TransactionClosed
        {
            // The first handler subscribes RaiseTransactionClosed to the proxy.
            add
            {
                if (_transactionClosedEventHandler == null)
                {
                    this.Proxy.TransactionClosed += RaiseTransactionClosed;
                }

                _transactionClosedEventHandler += value;
            }
            // Unhooks the proxy only when removing leaves the list null.
            remove
            {
                _transactionClosedEventHandler -= value;
                if (_transactionClosedEventHandler == null)
                {
                    this.Proxy.TransactionClosed -= RaiseTransactionClosed;
                }
            }
        }
        //----------------------------------------------------------------------
        // Event: DtmSpecificEventOccured
        //----------------------------------------------------------------------
        public event Cynorix.Dtm.DtmUiEventOccuredEventHandler DtmSpecificEventOccured
        {
            // The event is named DtmSpecificEventOccured, but its handlers are kept in
            // _dtmUiEventOccuredEventHandler and relayed through RaiseDtmSpecificEventOccured.
            add
            {
                if (_dtmUiEventOccuredEventHandler == null)
                {
                    this.Proxy.DtmSpecificEventOccured += RaiseDtmSpecificEventOccured;
                }

                _dtmUiEventOccuredEventHandler += value;
            }
            // The proxy's DtmSpecificEventOccured is unhooked once the last local handler is gone.
            remove
            {
                _dtmUiEventOccuredEventHandler -= value;
                if (_dtmUiEventOccuredEventHandler == null)
                {
                    this.Proxy.DtmSpecificEventOccured -= RaiseDtmSpecificEventOccured;
                }
            }
        }

        internal DtmUiMessagingLifetimeWrapper(DtmUiMessagingProxy proxy)
            : base(proxy)
        {
        }

        public Cynorix.Dtm.DtmMessageTypes UiMessageTypes
        {
            get { return this.Proxy.UiMessageTypes; }
        }

        /// <summary>
        /// Called by the proxy. It invokes the local handlers with no arguments, or does nothing if
        /// the list was emptied in the meantime.
        /// </summary>
        private void RaiseTransactionStarted()
        {
            if (_transactionStartedEventHandler != null)
            {
                _transactionStartedEventHandler();
            }
        }

        /// <summary>
        /// The list of changed data subsets from the proxy is passed to every local handler
        /// unchanged.
        /// </summary>
        private void RaiseTransactionCommitted(Fdt.FdtList<Fdt.Frame.Storage.DataSubsetInfo> subsetsChanged)
        {
            if (_transactionCommittedEventHandler != null)
            {
                _transactionCommittedEventHandler(subsetsChanged);
            }
        }

        private void RaiseTransactionClosed()
        {
            if (_transactionClosedEventHandler != null)
            {
                _transactionClosedEventHandler();
            }
        }

        /// <summary>
        /// Relays the proxy's list of DTM event messages to the local handlers as is.
        /// </summary>
        private void RaiseDtmSpecificEventOccured(Fdt.FdtList<Cynorix.Dtm.DtmEventMessage> eventMessages)
        {
            if (_dtmUiEventOccuredEventHandler != null)
            {
                _dtmUiEventOccuredEventHandler(eventMessages);
            }
        }

        public IAsyncResult BeginSendMessages(Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage> requests, Fdt.ProgressCallback<Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            // Sends the requests through the proxy. The progress callback receives lists of
            // responses, and the returned IAsyncResult pairs with EndSendMessages.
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
