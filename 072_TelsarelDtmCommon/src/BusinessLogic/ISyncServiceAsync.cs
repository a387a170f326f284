using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// This interface handles the synchronization of identification and parameter datasets during the process of connecting
    /// or disconnecting to the device.
    /// </summary>
    public interface ISyncServiceAsync
    {
        /// <summary>
        /// Event is raised as soon as identification data and offline parameter data is available not later than after load from device and store to device.
        /// </summary>
        event EventHandler<EventArgs>? DatasetsSynced;

        /// <summary>
        /// Write all required offline data to device and forward the process to write device specific data
        /// </summary>
        /// <param name="progress">Progress reporting</param>
        /// <param name="cancellationToken">Token containing the cancellation state.</param>
        /// <returns>An asynchronous <see cref="Task"/> instance indicating the state of the operation.</returns>
        Task StoreDataToDeviceAsync(IProgress<ProgressInfo>? progress,
            CancellationToken cancellationToken);

        /// <summary>
        /// Initiates the process of reading all identification and parameters datasets from the device.
        /// </summary>
        /// <param name="progress">Progress reporting</param>
        /// <param name="cancellationToken">Token containing the cancellation state.</param>
        /// <returns>An asynchronous <see cref="Task"/> instance indicating the state of the operation.</returns>
        Task LoadDataFromDeviceAsync(IProgress<ProgressInfo>? progress,
            CancellationToken cancellationToken);
    }
}
