namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;

    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.ParameterExposure;

    /// <summary>
    /// Device data.
    /// </summary>
    public class DeviceData : DeviceDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceData"/> class.
        /// </summary>
        /// <param name="deviceModel">The device model.</param>
        public DeviceData(DeviceModelBase deviceModel)
            : base(deviceModel, DtmOperationExecutionType.AsyncApm)
        {
        }
    }
}
