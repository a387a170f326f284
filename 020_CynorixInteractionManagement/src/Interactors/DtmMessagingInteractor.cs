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
    /// Represents the interactor of type IDtmMessaging.
    /// </summary>
    internal class DtmMessagingInteractor : Interactor<IDtmMessaging>, IDtmMessaging
    {
#region IDtmMessaging Members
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

        public Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage> result = interactor.EndXyz<Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>>(WrappedObject.EndSendMessages);
            interactor.Dispose();
            return result;
        }

        public Cynorix.Dtm.DtmMessageTypes PrivateMessageTypes
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.DtmMessageTypes>("PrivateMessageTypes", () => WrappedObject.PrivateMessageTypes); }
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
