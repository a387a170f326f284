// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtmInformation interface.
using System;
using System.Drawing;
using Fdt;

namespace Cynorix.Dtm
{
    public interface IDtmInformation
    {
        IAsyncResult BeginGetSupportedTypes(ProgressCallback progress, AsyncCallback callback, object asyncState);
        FdtList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult);
        FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory);
        DtmInfo GetDtmInfo();
        Bitmap GetFdtBitmap(string id);
        Icon GetFdtIcon(string id);
    }
}
