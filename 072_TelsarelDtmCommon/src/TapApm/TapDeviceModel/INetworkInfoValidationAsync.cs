/*
 * Contract that checks supplied network information and answers with a bool, with cancellation and
 * progress reporting.
 */
using System.Threading.Tasks;

using System;
using System.Threading;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface INetworkInfoValidationAsync
    {
        Task<bool> ValidateNetworkInfoAsync(NetworkDataInfo networkInfo, IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
    }
}
