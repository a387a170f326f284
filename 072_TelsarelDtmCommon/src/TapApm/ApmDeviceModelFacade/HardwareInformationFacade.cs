/*
 * Exposes Core's HardwareScanAsync as a BeginHardwareScan/CancelHardwareScan/EndHardwareScan
 * triple through TaskToApm. The IAsyncResult returned by Begin is the only handle for cancelling
 * the scan or collecting its DeviceScanInfo result.
 */
using Fdt;
using Cynorix.Dtm;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public class HardwareInformationFacade : Facade<IHardwareInformationAsync>, IHardwareInformation
    {
        public HardwareInformationFacade(IHardwareInformationAsync hardwareInformationAsync) : base(hardwareInformationAsync)
        {
        }

        public System.IAsyncResult BeginHardwareScan(System.Guid protocolId, ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            return TaskToApm.Begin(Core.HardwareScanAsync, protocolId, progress, callback, asyncState);
        }

        public void CancelHardwareScan(System.IAsyncResult asyncResult)
        {
            TaskToApm.Cancel(asyncResult);
        }

        public DeviceScanInfo EndHardwareScan(System.IAsyncResult asyncResult)
        {
            // The type argument must match the result type of HardwareScanAsync so the completed
            // scan can be read back as DeviceScanInfo.
            return TaskToApm.End<DeviceScanInfo>(asyncResult);
        }
    }
}
