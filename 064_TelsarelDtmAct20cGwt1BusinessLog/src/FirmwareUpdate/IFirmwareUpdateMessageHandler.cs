using System.Threading.Tasks;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate
{
    /// <summary>
    /// The steps of a firmware update as the firmware update UI message handler offers them.
    /// </summary>
    public interface IFirmwareUpdateMessageHandler
    {
        /// <summary>
        /// Loads the image file with the given absolute path; true if the file is valid.
        /// </summary>
        bool LoadImageFile(string path);

        /// <summary>
        /// Gets the image version and the device version, separated by a semicolon.
        /// </summary>
        Task<string> GetVersionsAsync();

        /// <summary>
        /// Reads the device's software version.
        /// </summary>
        Task<string> GetDeviceVersionAsync();

        /// <summary>
        /// Starts the boot loader over the given communication and runs the update.
        /// </summary>
        Task StartBootLoaderAsync(IParentCommunicationAsync communication);
    }
}
