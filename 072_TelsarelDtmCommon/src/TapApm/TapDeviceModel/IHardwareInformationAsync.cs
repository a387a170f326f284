/*
 * Contract for a cancellable hardware scan over one protocol, chosen by Guid, returning a single
 * device scan result.
 */
using System.Threading.Tasks;

using System;
using System.Threading;
using Fdt;
using Cynorix.Dtm;



namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface IHardwareInformationAsync
    {
        Task<DeviceScanInfo> HardwareScanAsync(Guid protocolId, IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
    }
}
