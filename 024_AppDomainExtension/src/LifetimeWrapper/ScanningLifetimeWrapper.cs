/*
 * Implements IScanning by forwarding scan requests to a ScanningProxy in the Begin/Cancel/End
 * pattern. The wrapper passes every argument and result through unchanged.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class ScanningLifetimeWrapper : LifetimeWrapperBase<ScanningProxy>, IScanning
    {
        internal ScanningLifetimeWrapper(ScanningProxy proxy)
            : base(proxy)
        {
        }
        /// <summary>
        /// Partial scan results reach the progress callback as the proxy reports them. The
        /// IAsyncResult returned here must be passed to CancelScanRequest or EndScanRequest.
        /// </summary>
        public IAsyncResult BeginScanRequest(ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginScanRequest(request, progress, callback, asyncState);
        }
        public void CancelScanRequest(IAsyncResult asyncResult)
        {
            Proxy.CancelScanRequest(asyncResult);
        }
        public FdtList<DeviceScanInfo> EndScanRequest(IAsyncResult asyncResult)
        {
            return Proxy.EndScanRequest(asyncResult);
        }
    }
}
