/*
 * Exposes a HardwareInformationProxy as an IHardwareInformation by forwarding the hardware-scan
 * Begin, Cancel and End calls. The IAsyncResult from BeginHardwareScan goes back unchanged into
 * CancelHardwareScan or EndHardwareScan, and EndHardwareScan returns the proxy's scan result as
 * is.
 */
using System;
using Fdt;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class HardwareInformationLifetimeWrapper : LifetimeWrapperBase<HardwareInformationProxy>, Cynorix.Dtm.IHardwareInformation
    {
        internal HardwareInformationLifetimeWrapper(HardwareInformationProxy proxy)
            : base(proxy)
        {
        }

        public IAsyncResult BeginHardwareScan(Guid protocolId, Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return this.Proxy.BeginHardwareScan(protocolId, progress, callback, asyncState);
        }

        public void CancelHardwareScan(IAsyncResult asyncResult)
        {
            this.Proxy.CancelHardwareScan(asyncResult);
        }

        public Cynorix.Dtm.DeviceScanInfo EndHardwareScan(IAsyncResult asyncResult)
        {
            return this.Proxy.EndHardwareScan(asyncResult);
        }
    }
}
