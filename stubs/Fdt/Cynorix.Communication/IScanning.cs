// Stand-in for the FDT 2 standard's Cynorix.Communication.IScanning interface.
using System;
using Cynorix.Dtm;
using Fdt;

namespace Cynorix.Communication
{
    public interface IScanning
    {
        IAsyncResult BeginScanRequest(ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress, AsyncCallback callback, object asyncState);
        void CancelScanRequest(IAsyncResult asyncResult);
        FdtList<DeviceScanInfo> EndScanRequest(IAsyncResult asyncResult);
    }
}
