/*
 * Scan contract without a channel: unlike the child scanning contract, no channel id is passed,
 * and progress carries lists of scan results.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent
{
    public interface IScanningAsync
    {

        Task<FdtList<Cynorix.Dtm.DeviceScanInfo>> ScanRequestAsync(Cynorix.Communication.ScanRequest request, IProgress<Fdt.ProgressInfo<Fdt.FdtList<Cynorix.Dtm.DeviceScanInfo>>> progress, CancellationToken cancellationToken);
    }

}
