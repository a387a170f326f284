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
using Fdt;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IDtmUiMessaging.
    /// </summary>
    internal class DtmUiMessagingInteractor : Interactor<IDtmUiMessaging>, IDtmUiMessaging
    {
#region IDtmUiMessaging Members
        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requests, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzPga<FdtList<DtmRequestMessage>, FdtList<DtmResponseMessage>>(WrappedObject.BeginSendMessages, requests, progress, callback, asyncState);
            return interactor;
        }

        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelSendMessages);
        }

        public event DtmUiEventOccuredEventHandler DtmSpecificEventOccured;

        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            FdtList<DtmResponseMessage> result = interactor.EndXyz<FdtList<DtmResponseMessage>>(WrappedObject.EndSendMessages);
            interactor.Dispose();
            return result;
        }

        public event TransactionClosedEventHandler TransactionClosed;

        public event TransactionCommittedEventHandler TransactionCommitted;

        public event TransactionStartedEventHandler TransactionStarted;

        public DtmMessageTypes UiMessageTypes
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<DtmMessageTypes>("UiMessageTypes", () => WrappedObject.UiMessageTypes); }
        }


#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            WrappedObject.DtmSpecificEventOccured += new DtmUiEventOccuredEventHandler(InvokeDtmSpecificEventOccured);
            WrappedObject.TransactionClosed += new TransactionClosedEventHandler(InvokeTransactionClosed);
            WrappedObject.TransactionCommitted += new TransactionCommittedEventHandler(InvokeTransactionCommitted);
            WrappedObject.TransactionStarted += new TransactionStartedEventHandler(InvokeTransactionStarted);

        }

        protected override void RemoveEventHandlers()
        {
            WrappedObject.DtmSpecificEventOccured -= new DtmUiEventOccuredEventHandler(InvokeDtmSpecificEventOccured);
            WrappedObject.TransactionClosed -= new TransactionClosedEventHandler(InvokeTransactionClosed);
            WrappedObject.TransactionCommitted -= new TransactionCommittedEventHandler(InvokeTransactionCommitted);
            WrappedObject.TransactionStarted -= new TransactionStartedEventHandler(InvokeTransactionStarted);

        }
        #endregion
        #region IDtmUiMessaging event invocation

        private void InvokeDtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke<FdtList<DtmEventMessage>>("DtmSpecificEventOccured", DtmSpecificEventOccured, eventMessages);
        }

        private void InvokeTransactionClosed()
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke("TransactionClosed", TransactionClosed);
        }

        private void InvokeTransactionCommitted(FdtList<DataSubsetInfo> subsetsChanged)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke<FdtList<DataSubsetInfo>>("TransactionCommitted", TransactionCommitted, subsetsChanged);
        }

        private void InvokeTransactionStarted()
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke("TransactionStarted", TransactionStarted);
        }

        #endregion
    }
}
