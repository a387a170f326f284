// Stand-in for the FDT 2 standard's Cynorix.Dtm.ProcessImage.IProcessImage interface.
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
namespace Cynorix.Dtm.ProcessImage
{
    public interface IProcessImage
    {
        System.IAsyncResult BeginGetProcessImageInfo(string masterId, Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState);
        System.IAsyncResult BeginSetProcessImageInfo(string masterId, Cynorix.Dtm.ProcessImage.ProcessImageInfo processImageDescription, Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState);
        Fdt.FdtList<Cynorix.Dtm.ProcessImage.BusMasterInfo> BusMasterInfo { get; set; }
        void CancelGetProcessImageInfo(System.IAsyncResult asyncResult);
        Cynorix.Dtm.ProcessImage.ProcessImageInfo EndGetProcessImageInfo(System.IAsyncResult asyncResult);
        void EndSetProcessImageInfo(System.IAsyncResult asyncResult);
        event Cynorix.Dtm.ProcessImage.ProcessImageChangedEventHandler ProcessImageChanged;
        void SetIOSignalInfo(string id, string frameApplicationTag, bool isLocked);
    }
}
