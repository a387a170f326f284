/*
 * Base contract for data access: fetch the data description, read and write batches of requests,
 * and be told when the description changes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Fdt;
using Cynorix.Dtm.DataAccess;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface IDataAsync
    { 
        event DataInfoChangedEventHandler DataInfoChanged;
        Task<DataInfo> GetDataInfoAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
        /// <summary>
        /// Requests go in one list and come back as a list of responses, and progress can carry the
        /// responses gathered so far.
        /// </summary>
        Task<FdtList<ResponseInfo>> ReadAsync(FdtList<ReadRequest> readRequests, IProgress<ProgressInfo<FdtList<ResponseInfo>>> progress, CancellationToken cancellationToken);
        Task<FdtList<ResponseInfo>> WriteAsync(FdtList<WriteRequest> writeRequests, IProgress<ProgressInfo<FdtList<ResponseInfo>>> progress, CancellationToken cancellationToken);
    }
}
