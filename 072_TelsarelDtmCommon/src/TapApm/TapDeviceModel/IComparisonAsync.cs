/*
 * Contract for two asynchronous, cancellable comparisons that each yield a comparison result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Fdt;
using Cynorix.Dtm.Comparison;
using Fdt.Frame.Storage;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface IComparisonAsync
    {
        /// <summary>
        /// Compares against the dataset passed in.
        /// </summary>
        Task<ComparisonResult> InstanceDataCompareAsync(IDataset datasetToCompare, IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
        /// <summary>
        /// Takes no dataset, so what it compares against is left to the implementation.
        /// </summary>
        Task<ComparisonResult> DeviceDataCompareAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
    }
}
