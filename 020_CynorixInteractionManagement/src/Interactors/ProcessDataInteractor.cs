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
    /// Represents the interactor of type IProcessData.
    /// </summary>
    internal class ProcessDataInteractor : Interactor<IProcessData>, IProcessData
    {
#region IProcessData Members

        public void SetIOSignalInfo(Guid protocolId, string id, string frameApplicationTag, bool isLocked)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.SetIOSignalInfo, protocolId, id, frameApplicationTag, isLocked);
        }
        public IAsyncResult BeginGetProcessData(Guid protocolId, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA<Guid>(WrappedObject.BeginGetProcessData, protocolId, callback, asyncState);
            return asyncCallInteractor;
        }

        public ProcessDataInfo EndGetProcessData(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            ProcessDataInfo returnValue = callInteractor.EndXyz<ProcessDataInfo>(WrappedObject.EndGetProcessData);
            callInteractor.Dispose();
            return returnValue;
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
