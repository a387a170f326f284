using System.Threading.Tasks;
using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// This interface describes the connection and reading of the product identification.
    /// </summary>
    /// <remarks>
    /// A self implemented service must provide a default constructor.</remarks>
    public interface IDeviceTypeTesterAsync
    {
        /// <summary>
        /// Checks the type of the device. Method tests the type of the current device and compare it with the compatible types.
        /// </summary>
        /// <param name="deviceConnection">connection to the device</param>
        /// <returns>A <see cref="Task{DeviceTypeCheckResult}"/> denotes whether the configured device in the DTM matches the real device or not or wheter the DTM is compatible with the real device or not.</returns>
        Task<DeviceTypeCheckResult> CheckDeviceTypeAsync(IDeviceConnection deviceConnection);
    }
}
