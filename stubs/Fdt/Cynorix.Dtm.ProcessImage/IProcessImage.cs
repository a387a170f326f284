// Stand-in for the FDT 2 standard's Cynorix.Dtm.ProcessImage.IProcessImage interface.
using System;
using Fdt;

namespace Cynorix.Dtm.ProcessImage
{
    public interface IProcessImage
    {
        System.IAsyncResult BeginGetProcessImageInfo(string masterId, ProgressCallback progress, System.AsyncCallback callback, object asyncState);
        System.IAsyncResult BeginSetProcessImageInfo(string masterId, ProcessImageInfo processImageDescription, ProgressCallback progress, System.AsyncCallback callback, object asyncState);
        FdtList<BusMasterInfo> BusMasterInfo { get; set; }
        void CancelGetProcessImageInfo(System.IAsyncResult asyncResult);
        ProcessImageInfo EndGetProcessImageInfo(System.IAsyncResult asyncResult);
        void EndSetProcessImageInfo(System.IAsyncResult asyncResult);
        event ProcessImageChangedEventHandler ProcessImageChanged;
        void SetIOSignalInfo(string id, string frameApplicationTag, bool isLocked);
    }
}
