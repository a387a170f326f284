using System;
using Fdt;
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
    /// Represents the interactor of type IScanning.
    /// </summary>
    internal class ScanningInteractor : Interactor<IScanning>, IScanning
    {
#region IScanning Members
        public IAsyncResult BeginScanRequest(ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            asyncCallInteractor.BeginXyzPga<ScanRequest, FdtList<DeviceScanInfo>>(WrappedObject.BeginScanRequest, request, progress, callback, asyncState);
            return asyncCallInteractor;
        }

        public void CancelScanRequest(IAsyncResult asyncResult)
        {
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelScanRequest);
        }

        public FdtList<DeviceScanInfo> EndScanRequest(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            FdtList<DeviceScanInfo> returnValue = callInteractor.EndXyz(WrappedObject.EndScanRequest);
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
