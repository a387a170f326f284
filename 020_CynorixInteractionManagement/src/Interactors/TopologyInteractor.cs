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
    /// Represents the interactor of type ITopology.
    /// </summary>
    internal class TopologyInteractor : Interactor<ITopology>, ITopology
    {
#region ITopology Members

        public IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA(WrappedObject.BeginGetDtm, dtmSystemTag, callback, asyncState);
            return asyncCallInteractor;
        }

        public IDtmProxy EndGetDtm(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            IDtmProxy returnValue = callInteractor.EndXyz(WrappedObject.EndGetDtm);
            callInteractor.Dispose();
            return returnValue;
        }

        public IAsyncResult BeginRepositionChild(Guid dtmSystemTagOfChildToReposition, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA(WrappedObject.BeginRepositionChild, dtmSystemTagOfChildToReposition, dtmSystemTagOfNewPredecessor, callback, asyncState);
            return asyncCallInteractor;
        }

        public void EndRepositionChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            callInteractor.EndXyz(WrappedObject.EndRepositionChild);
            callInteractor.Dispose();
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
