using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.ParameterExposure;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Manages the instance data of the device DTM.
    /// </summary>
    public class InstanceData : InstanceDataBase
    {
        #region Constructors

        /// <summary>
        /// Constructor of the instance data class.
        /// </summary>
        /// <param name="deviceModel">The device data class.</param>
        public InstanceData(DeviceModelBase deviceModel)
            : base(deviceModel, Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.Sync)
        {
        }

        #endregion
    }
}
