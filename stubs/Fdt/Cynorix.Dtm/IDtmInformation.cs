// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtmInformation interface.
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Fdt;
using Fdt.Deployment;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using System.Drawing;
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
