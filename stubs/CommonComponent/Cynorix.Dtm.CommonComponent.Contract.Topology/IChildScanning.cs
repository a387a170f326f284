// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.IChildScanning, an interface of the DTM component runtime (only what the parts call).
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    public interface IChildScanning
    {
        IAsyncResult BeginScanRequest(string channelId, ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress, AsyncCallback callback, object asyncState);
        void CancelScanRequest(IAsyncResult asyncResult);
        FdtList<DeviceScanInfo> EndScanRequest(IAsyncResult asyncResult);
    }
}
