/*
 * Contract for transfers between the model and the device: reading data from it, writing data to
 * it and reading its status, plus an event when the status changes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Fdt;
using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface IOnlineOperationAsync
    {
        /// <summary>
        /// Reports which transfers the implementation supports.
        /// </summary>
        SupportedTransfer SupportedTransfers { get; }
        event DeviceStatusChangedEventHandler DeviceStatusChanged;
        Task ReadDataFromDeviceAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
        Task WriteDataToDeviceAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
        /// <summary>
        /// Unlike the two transfers, status reading takes no cancellation token.
        /// </summary>
        Task<DeviceStatus> ReadDeviceStatusAsync(IProgress<ProgressInfo> progress);
    }
}
