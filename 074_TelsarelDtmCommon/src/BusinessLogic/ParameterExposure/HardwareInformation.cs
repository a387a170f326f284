namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Fdt.Exceptions;
    using SydaRio.DtmManager.FdtIntegration;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// Encapsulates the HardwareInformation model.
    /// </summary>
    public class HardwareInformation : HardwareInformationBase
    {
        /// <summary>
        /// Operations run through the given scheduler with automatic execution type.
        /// </summary>
        public HardwareInformation(IDtmOperationController scheduler)
            : base(scheduler, DtmOperationExecutionType.Automatic)
        {
        }
    }
}
