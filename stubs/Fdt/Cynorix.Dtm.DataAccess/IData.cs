// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Fdt;

namespace Cynorix.Dtm.DataAccess
{

    /// <summary>Data a DTM offers for reading and writing by id.</summary>
    public interface IData
    {
        IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState);

        void CancelGetDataInfo(IAsyncResult asyncResult);

        DataInfo EndGetDataInfo(IAsyncResult asyncResult);

        IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState);

        void CancelRead(IAsyncResult asyncResult);

        FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult);

        IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState);

        void CancelWrite(IAsyncResult asyncResult);

        FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult);

        event DataInfoChangedEventHandler DataInfoChanged;
    }
}
