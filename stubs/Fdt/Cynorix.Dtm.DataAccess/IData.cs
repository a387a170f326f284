// Stand-in for Cynorix.Dtm.DataAccess.IData, the FDT 2 standard's access to a DTM's data items (data info, read, write) (only what the parts call).
using System;
using Fdt;

namespace Cynorix.Dtm.DataAccess
{
    public interface IData
    {
        event DataInfoChangedEventHandler DataInfoChanged;

        IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState);

        void CancelGetDataInfo(IAsyncResult asyncResult);

        DataInfo EndGetDataInfo(IAsyncResult asyncResult);

        IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState);

        void CancelRead(IAsyncResult asyncResult);

        FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult);

        IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState);

        void CancelWrite(IAsyncResult asyncResult);

        FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult);
    }
}
