/*
 * Outcome of loading a firmware image; the version strings are read only when Success is true.
 */
namespace Telsarel.Dtm.Act20cGwt1.Gui.ViewModels
{
    internal class LoadResult
    {
        public string DeviceVersion { get; set; }

        public string FirmwareVersion { get; set; }

        public bool Success { get; set; }
    }
}
