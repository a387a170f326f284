/*
 * Proxies a DTM's UI messaging interface, so that every property read, call and event of the
 * wrapped object passes through an interactor from the infrastructure service. Sending messages
 * follows the Begin/Cancel/End pattern. Begin returns the async call interactor itself as the
 * IAsyncResult, and End takes that object back to collect the responses and dispose it. The four
 * transaction and UI events are relayed by handlers that the base class attaches on Initialize and
 * detaches on Terminate.
 */
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IDtmUiMessaging.
    /// </summary>
    internal class DtmUiMessagingInteractor : Interactor<IDtmUiMessaging>, IDtmUiMessaging
    {
#region IDtmUiMessaging Members

        /// <summary>
        /// Subscribers never hook the wrapped object directly; InvokeDtmSpecificEventOccured
        /// forwards to whatever handlers this field holds when the wrapped object fires.
        /// </summary>
        public event DtmUiEventOccuredEventHandler DtmSpecificEventOccured;

        public event TransactionClosedEventHandler TransactionClosed;

        public event TransactionCommittedEventHandler TransactionCommitted;

        public event TransactionStartedEventHandler TransactionStarted;

        public DtmMessageTypes UiMessageTypes
        {
            get
            {
                // The lambda is passed instead of the value, so the WrappedObject guard and the
                // read both happen when PropertyGet runs it. The guard throws before Initialize,
                // or after this interactor or a parent was terminated.
                return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("UiMessageTypes", () => WrappedObject.UiMessageTypes);
            }
        }

        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requests, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback asyncCallback, object asyncState = null)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, asyncCallback, asyncState);
            // The two type arguments select the BeginMethodPga shape: the request list is the
            // single argument, and the generic progress callback reports response lists.
            asyncCallInteractor.BeginXyzPga<FdtList<DtmRequestMessage>, FdtList<DtmResponseMessage>>(WrappedObject.BeginSendMessages, requests, progress, asyncCallback, asyncState);
            return asyncCallInteractor;
        }

        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            // Cancel does not dispose the call interactor; in this class only EndSendMessages
            // does.
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelSendMessages);
        }

        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            FdtList<DtmResponseMessage> returnValue = callInteractor.EndXyz(WrappedObject.EndSendMessages);
            // Disposal comes after EndXyz, so the responses have already been fetched from the
            // wrapped object when the call interactor is released.
            callInteractor.Dispose();
            return returnValue;
        }
#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            // Called by Initialize only when it was given a non-null wrapped object.
            WrappedObject.DtmSpecificEventOccured += new DtmUiEventOccuredEventHandler(InvokeDtmSpecificEventOccured);
            WrappedObject.TransactionClosed += new TransactionClosedEventHandler(InvokeTransactionClosed);
            WrappedObject.TransactionCommitted += new TransactionCommittedEventHandler(InvokeTransactionCommitted);
            WrappedObject.TransactionStarted += new TransactionStartedEventHandler(InvokeTransactionStarted);
        }

        protected override void RemoveEventHandlers()
        {
            // Removing with new delegate instances works because delegate equality compares target
            // and method, so these match the ones added in AddEventHandlers.
            WrappedObject.DtmSpecificEventOccured -= new DtmUiEventOccuredEventHandler(InvokeDtmSpecificEventOccured);
            WrappedObject.TransactionClosed -= new TransactionClosedEventHandler(InvokeTransactionClosed);
            WrappedObject.TransactionCommitted -= new TransactionCommittedEventHandler(InvokeTransactionCommitted);
            WrappedObject.TransactionStarted -= new TransactionStartedEventHandler(InvokeTransactionStarted);
        }

        private void InvokeDtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke("DtmSpecificEventOccured", DtmSpecificEventOccured, eventMessages);
        }

        private void InvokeTransactionClosed()
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke("TransactionClosed", TransactionClosed);
        }

        private void InvokeTransactionCommitted(FdtList<DataSubsetInfo> subsetsChanged)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke("TransactionCommitted", TransactionCommitted, subsetsChanged);
        }

        private void InvokeTransactionStarted()
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke("TransactionStarted", TransactionStarted);
        }
        #endregion
    }
}
