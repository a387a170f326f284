/*
 * Fills the hardware-scan contract, but its begin, cancel and end calls each throw
 * NotImplementedException, so no scan starts and no DeviceScanInfo is ever returned.
 */
using System;
using Fdt;
using Cynorix.Dtm;

namespace Telsarel.Core.Implementations
{
    /// <summary>
    /// This interface has not yet been implemented in this DTM.
    /// </summary>
    public class CoreHardwareInformation : IHardwareInformation
    {
        public IAsyncResult BeginHardwareScan(Guid protocolId, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            throw new NotImplementedException();
        }

        public void CancelHardwareScan(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }

        public DeviceScanInfo EndHardwareScan(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }
    }
}
