/*
 * Lets callers use a task-based child-scanning core through the Begin/Cancel/End calls of
 * IChildScanning. BeginScanRequest passes Core.ScanRequestAsync and its arguments to
 * TaskToApm.Begin and returns a handle. That same handle must then go to CancelScanRequest or
 * EndScanRequest, which pass it on to TaskToApm; the facade keeps no state of its own.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public class ChildScanningFacade : Facade<IChildScanningAsync>, IChildScanning
    {
        public ChildScanningFacade(IChildScanningAsync childScanningAsync)
            : base(childScanningAsync)
        {

        }

        public IAsyncResult BeginScanRequest(string channelId, ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // The progress callback is typed on FdtList<DeviceScanInfo>, the same type
            // EndScanRequest returns, and that type fills both of the last two type arguments;
            // callback and asyncState go through unchanged.
            return TaskToApm.Begin<string, ScanRequest, FdtList<DeviceScanInfo>, FdtList<DeviceScanInfo>>(Core.ScanRequestAsync,
                                                                                                                       channelId, 
                                                                                                                       request, 
                                                                                                                       progress, 
                                                                                                                       callback, 
                                                                                                                       asyncState); 
        }

        public void CancelScanRequest(IAsyncResult asyncResult)
        {
            TaskToApm.Cancel(asyncResult);
        }

        public FdtList<DeviceScanInfo> EndScanRequest(IAsyncResult asyncResult)
        {
            // Only accepts a handle returned by BeginScanRequest, since the type it reads back is
            // the FdtList<DeviceScanInfo> named when the scan was started.
            return TaskToApm.End<FdtList<DeviceScanInfo>>(asyncResult);
        }
    }
}
