/*
 * Answers hardware scan requests of the asynchronous hardware-information interface by returning
 * an already-faulted task, so callers see the exception only when they await it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    internal class CmHardwareInformation : IHardwareInformationAsync
    {
        public Task<DeviceScanInfo> HardwareScanAsync(Guid protocolId, IProgress<ProgressInfo> progress, CancellationToken cancellationToken) => Task.FromException<DeviceScanInfo>(new NotImplementedException());
    }
}
