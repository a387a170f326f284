namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

    /// <summary>
    /// The hardware information.
    /// </summary>
    public class HardwareInformation : SydaRio.DtmManager.FdtIntegration.HardwareInformationBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareInformation"/> class.
        /// </summary>
        /// <param name="scheduler">The scheduler.</param>
        public HardwareInformation(IDtmOperationController scheduler)
            : base(scheduler, DtmOperationExecutionType.AsyncApm)
        {
        }
    }
}
