// Stand-in for the FDT 2 standard's Cynorix.Dtm.DataAccess.IData interface: the data access shared by
// device data and instance data.
using System;
using Fdt;

namespace Cynorix.Dtm.DataAccess
{
    public interface IData
    {
        IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState);
        IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState);
        IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState);
        void CancelGetDataInfo(IAsyncResult asyncResult);
        void CancelRead(IAsyncResult asyncResult);
        void CancelWrite(IAsyncResult asyncResult);
        event DataInfoChangedEventHandler DataInfoChanged;
        DataInfo EndGetDataInfo(IAsyncResult asyncResult);
        FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult);
        FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult);
    }
}
