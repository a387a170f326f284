/*
 * Implements IDtmInformation by forwarding every query to a DtmInformationProxy and returning its
 * results unwrapped. DtmInfoBuilderLifetimeWrapper derives from it and adds the builder members.
 */
using System;
using System.Drawing;
using Fdt;
using Cynorix.Dtm;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class DtmInformationLifetimeWrapper : LifetimeWrapperBase<DtmInformationProxy>, IDtmInformation
    {
        internal DtmInformationLifetimeWrapper(DtmInformationProxy proxy)
            : base(proxy)
        {
        }
        /// <summary>
        /// GetDtmInfo and the identification, icon and bitmap lookups are synchronous; only the
        /// supported-types query uses Begin/End.
        /// </summary>
        public DtmInfo GetDtmInfo()
        {
            return Proxy.GetDtmInfo();
        }
        public IAsyncResult BeginGetSupportedTypes(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginGetSupportedTypes(progress, callback, asyncState);
        }
        public FdtList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult)
        {
            return Proxy.EndGetSupportedTypes(asyncResult);
        }
        public FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory)
        {
            return Proxy.GetDeviceIdentInfo(typeId, busCategory);
        }
        /// <summary>
        /// Icon and Bitmap objects come back exactly as the proxy returns them; this wrapper does
        /// not copy or dispose them.
        /// </summary>
        public Icon GetFdtIcon(string id)
        {
            return Proxy.GetFdtIcon(id);
        }
        public Bitmap GetFdtBitmap(string id)
        {
            return Proxy.GetFdtBitmap(id);
        }
    }
}
