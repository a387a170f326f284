/*
 * Forwards IDtmMessaging to the wrapped object. Sending messages runs as a Begin, Cancel and End
 * triple over one call interactor, and the private message types are read through a property
 * interactor. Unlike the other asynchronous calls in these interactors, progress here is typed
 * with the response list and goes only to BeginXyzPga.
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
using Fdt;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IDtmMessaging.
    /// </summary>
    internal class DtmMessagingInteractor : Interactor<IDtmMessaging>, IDtmMessaging
    {
#region IDtmMessaging Members
        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requests, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            // The interactor is created with a null, non-generic ProgressCallback, and the cast
            // gives that null its type. The typed progress callback reaches the wrapped call
            // through BeginXyzPga instead.
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzPga<FdtList<DtmRequestMessage>, FdtList<DtmResponseMessage>>(WrappedObject.BeginSendMessages, requests, progress, callback, asyncState);
            return interactor;
        }

        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            // Cancelling does not dispose the interactor. EndSendMessages must still be called
            // with the same handle, because it is the only member here that disposes it.
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelSendMessages);
        }

        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // The response list is read from EndXyz before Dispose runs.
            FdtList<DtmResponseMessage> result = interactor.EndXyz<FdtList<DtmResponseMessage>>(WrappedObject.EndSendMessages);
            interactor.Dispose();
            return result;
        }

        public DtmMessageTypes PrivateMessageTypes
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<DtmMessageTypes>("PrivateMessageTypes", () => WrappedObject.PrivateMessageTypes); }
        }


#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }
        #endregion
    }
}
