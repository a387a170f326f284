/*
 * Provides the device's hardware information model, whose operations run through the given
 * operation controller with automatic execution. It declines the hardware scan by failing the
 * operation.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Fdt.Exceptions;
    using SydaRio.DtmManager.FdtIntegration;
    using Unity; using Unity.Lifetime; using Unity.Injection;

    /// <summary>
    /// Encapsulates the HardwareInformation model.
    /// </summary>
    public class HardwareInformation : HardwareInformationBase
    {
        public HardwareInformation(IDtmOperationController scheduler)
            : base(scheduler, DtmOperationExecutionType.Automatic)
        {
        }

        /// <summary>
        /// A device DTM offers no hardware scan: the operation ends with NotSupportedException.
        /// </summary>
        protected override void HardwareScan(ManualDtmOperation<DeviceScanInfo> operation, DtmOperationCancellationToken cancellationToken, System.Guid protocolId, Fdt.ProgressCallback progress)
        {
            // The exception is set on the operation instead of being thrown, so the caller
            // receives it when the operation completes. The protocol id and progress callback are
            // not used.
            operation.SetException(new System.NotSupportedException());
        }
    }
}
