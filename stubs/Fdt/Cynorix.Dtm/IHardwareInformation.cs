// Stand-in for the FDT 2 standard's Cynorix.Dtm.IHardwareInformation interface.
using System;
using Fdt;

namespace Cynorix.Dtm
{
    public interface IHardwareInformation
    {
        IAsyncResult BeginHardwareScan(Guid protocolId, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelHardwareScan(IAsyncResult asyncResult);
        DeviceScanInfo EndHardwareScan(IAsyncResult asyncResult);
    }
}
