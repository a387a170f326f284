/*
 * Wraps a UI messaging object that uses Begin/Cancel/End methods so that sending messages returns
 * a task. The four events and the message-type property are forwarded to whatever object the
 * getter returns. SendMessagesAsync binds one such object's Begin, Cancel and End methods through
 * ApmToTask.FromApm.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;
using TransactionClosedEventHandler = Fdt.TransactionClosedEventHandler;
using TransactionCommittedEventHandler = Fdt.TransactionCommittedEventHandler;
using TransactionStartedEventHandler = Fdt.TransactionStartedEventHandler;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent.Wrappers
{
    internal class DtmUiMessagingAsync : LazyWrapper<IDtmUiMessaging>, IDtmUiMessagingAsync
    {
        public DtmUiMessagingAsync(Func<IDtmUiMessaging> getter) : base(getter)
        {
        }

        public event DtmUiEventOccuredEventHandler DtmSpecificEventOccured
        {
            // Adding a handler and removing it each fetch the underlying object anew, and the
            // handler is stored only on that object. For a removal to take effect, the getter must
            // return the same instance it returned when the handler was added.
            add => WrappedObject.DtmSpecificEventOccured += value;
            remove => WrappedObject.DtmSpecificEventOccured -= value;
        }

        public event TransactionClosedEventHandler TransactionClosed
        {
            add => WrappedObject.TransactionClosed += value;
            remove => WrappedObject.TransactionClosed -= value;
        }

        public event TransactionCommittedEventHandler TransactionCommitted
        {
            add => WrappedObject.TransactionCommitted += value;
            remove => WrappedObject.TransactionCommitted -= value;
        }

        public event TransactionStartedEventHandler TransactionStarted
        {
            add => WrappedObject.TransactionStarted += value;
            remove => WrappedObject.TransactionStarted -= value;
        }

        /// <summary>
        /// Read from the underlying object on each access and never cached.
        /// </summary>
        public DtmMessageTypes UiMessageTypes => WrappedObject.UiMessageTypes;

        public Task<FdtList<DtmResponseMessage>> SendMessagesAsync(FdtList<DtmRequestMessage> requests, IProgress<ProgressInfo<FdtList<DtmResponseMessage>>> progress, CancellationToken cancellationToken)
        {
            var wrappedObject = WrappedObject;
            // The request list, a progress reporter typed with the response list, and the token
            // are passed on, with CancelSendMessages bound to the same instance that begins the
            // send.
            return ApmToTask.FromApm<FdtList<DtmRequestMessage>, FdtList<DtmResponseMessage>, FdtList<DtmResponseMessage>>(wrappedObject.BeginSendMessages, wrappedObject.CancelSendMessages, wrappedObject.EndSendMessages, requests, progress, cancellationToken);
        }
    }
}
