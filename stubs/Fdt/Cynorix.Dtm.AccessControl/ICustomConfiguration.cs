// Stand-in for the FDT 2 standard's Cynorix.Dtm.AccessControl.ICustomConfiguration interface: the custom
// configuration shared by device and instance custom configuration.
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
namespace Cynorix.Dtm.AccessControl
{
    public interface ICustomConfiguration
    {
        IAsyncResult BeginEnableParameters(FdtList<IdReference> accessibleDataItemIds, AsyncCallback callback, object asyncState);
        IAsyncResult BeginGetAllDataInfo(AsyncCallback callback, object asyncState);
        void EndEnableParameters(IAsyncResult asyncResult);
        DataInfo EndGetAllDataInfo(IAsyncResult asyncResult);
    }
}
