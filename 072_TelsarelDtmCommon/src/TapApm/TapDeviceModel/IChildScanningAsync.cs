/*
 * Contract for scanning the devices below one child channel, asynchronously and cancellably.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;

using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface IChildScanningAsync
    {
        /// <summary>
        /// The progress type carries a list of scan results, so devices found so far can be
        /// reported before the final list is returned.
        /// </summary>
        Task<FdtList<Cynorix.Dtm.DeviceScanInfo>> ScanRequestAsync(string channelId, Cynorix.Communication.ScanRequest request, IProgress<Fdt.ProgressInfo<Fdt.FdtList<Cynorix.Dtm.DeviceScanInfo>>> progress, CancellationToken cancellationToken);
    }

}
