namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    using Fdt;
    using Cynorix.Dtm;
    using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Class implementing the device detail hardware information. <see cref="IHardwareInformationAsync"/>
    /// </summary>
    public class GwtHardwareInformation : IHardwareInformationAsync
    {
        /// <summary>
        /// Hardware scanning is not supported by this device; the returned task always fails.
        /// </summary>
        /// <returns>A faulted task.</returns>
        /// <param name="progress">The progress reporter.</param>
        /// <param name="cancellationToken">The cancellation token for cancelling an ongoing task.</param>
        /// <param name="protocolId">The datatype GUID of the protocol. </param>
        public Task<DeviceScanInfo> HardwareScanAsync(Guid protocolId, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            // Returned as a faulted task instead of thrown, so callers see the failure only when
            // they await.
            return Task.FromException<DeviceScanInfo>(new NotImplementedException());
        }
    }
}
