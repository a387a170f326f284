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

using System.Collections.Generic;
using Fdt;
using Fdt.Deployment;
using Fdt.Frame.AuditTrail;
namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IDtmUiMessaging.
    /// </summary>
    internal class DtmUiMessagingInteractor : Interactor<IDtmUiMessaging>, IDtmUiMessaging
    {
#region IDtmUiMessaging Members
        public IAsyncResult BeginSendMessages(Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage> requests, Fdt.ProgressCallback<Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzPga<Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage>, Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>>(WrappedObject.BeginSendMessages, requests, progress, callback, asyncState);
            return interactor;
        }

        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelSendMessages);
        }

        public event Cynorix.Dtm.DtmUiEventOccuredEventHandler DtmSpecificEventOccured;

        public Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage> result = interactor.EndXyz<Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>>(WrappedObject.EndSendMessages);
            interactor.Dispose();
            return result;
        }

        public event Fdt.TransactionClosedEventHandler TransactionClosed;

        public event Fdt.TransactionCommittedEventHandler TransactionCommitted;

        public event Fdt.TransactionStartedEventHandler TransactionStarted;

        public Cynorix.Dtm.DtmMessageTypes UiMessageTypes
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.DtmMessageTypes>("UiMessageTypes", () => WrappedObject.UiMessageTypes); }
        }


#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            WrappedObject.DtmSpecificEventOccured += new Cynorix.Dtm.DtmUiEventOccuredEventHandler(InvokeDtmSpecificEventOccured);
            WrappedObject.TransactionClosed += new Fdt.TransactionClosedEventHandler(InvokeTransactionClosed);
            WrappedObject.TransactionCommitted += new Fdt.TransactionCommittedEventHandler(InvokeTransactionCommitted);
            WrappedObject.TransactionStarted += new Fdt.TransactionStartedEventHandler(InvokeTransactionStarted);

        }

        protected override void RemoveEventHandlers()
        {
            WrappedObject.DtmSpecificEventOccured -= new Cynorix.Dtm.DtmUiEventOccuredEventHandler(InvokeDtmSpecificEventOccured);
            WrappedObject.TransactionClosed -= new Fdt.TransactionClosedEventHandler(InvokeTransactionClosed);
            WrappedObject.TransactionCommitted -= new Fdt.TransactionCommittedEventHandler(InvokeTransactionCommitted);
            WrappedObject.TransactionStarted -= new Fdt.TransactionStartedEventHandler(InvokeTransactionStarted);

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
