// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm
{
    /// <summary>Raised when a device's status changes.</summary>
    public delegate void DeviceStatusChangedEventHandler(object sender, DeviceStatus deviceStatus);
}
