using System.Collections.Generic;
using System.Threading.Tasks;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// This interface handles with the online updates of the device when the device communication is active.
    /// </summary>
    public interface IDeviceCommunicationAsync
    {
        /// <summary>
        /// Write given parameters from online dataset and write it to device.
        /// </summary>
        /// <param name="deviceConnection">Connection to use for writing the data sets.</param>
        /// <param name="parameterIds">ids of the parameters to write</param>
        /// <returns>Failed parameters with error message</returns>
        Task<IEnumerable<string>> WriteParametersToDeviceAsync(
            IDeviceConnection deviceConnection,
            IEnumerable<string> parameterIds);

        /// <summary>
        /// This method is used to update the current online data from the device.
        /// </summary>
        /// <param name="deviceConnection">Connection to use for writing the data sets.</param>
        /// <param name="parameterIds">ids of the parameters to refresh</param>
        /// <returns>Failed parameters with error message</returns>
        Task<IEnumerable<string>> RefreshOnlineDatasetFromDeviceAsync(
            IDeviceConnection deviceConnection,
            IEnumerable<string> parameterIds);

        /// <summary>
        /// This method is used to update the current online data with the rawData from the device.
        /// </summary>
        /// <param name="deviceConnection">Connection to the device.</param>
        /// <param name="parameterId">id of the parameter to refresh</param>
        /// <returns>Failed parameters with error message</returns>
        Task<IEnumerable<string>> RefreshOnlineDatasetFromDeviceAsync(
            IDeviceConnection deviceConnection,
            string parameterId);
    }
}
