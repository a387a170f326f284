/*
 * Each begin method hands one task-based core operation to TaskToApm.Begin, along with its
 * argument, progress callback, completion callback and caller state. It returns the IAsyncResult
 * that the caller later passes to the matching end method.
 */
using System;
using Fdt;
using Cynorix.Dtm.DataAccess;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    /// <summary>
    /// The begin half of the data access pairs: each starts the core's task-based operation.
    /// </summary>
    public abstract partial class DataFacade<TDataAsync>
    {
        public IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // GetDataInfoAsync takes no input, so null is passed as the argument and the lambda
            // drops it, forwarding only the progress and the cancellation token.
            return TaskToApm.Begin<object, DataInfo>((unused, progressInfo, cancellationToken) => Core.GetDataInfoAsync(progressInfo, cancellationToken), null, progress, callback, asyncState);
        }

        public IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            return TaskToApm.Begin<FdtList<ReadRequest>, FdtList<ResponseInfo>, FdtList<ResponseInfo>>(Core.ReadAsync, readRequests, progress, callback, asyncState);
        }

        public IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            return TaskToApm.Begin<FdtList<WriteRequest>, FdtList<ResponseInfo>, FdtList<ResponseInfo>>(Core.WriteAsync, writeRequests, progress, callback, asyncState);
        }
    }
}
