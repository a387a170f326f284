// Stand-in for Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration, the FDT 2 standard's custom configuration of the device data (only what the parts call).
namespace Cynorix.Dtm.AccessControl
{
    public interface IDeviceCustomConfiguration : ICustomConfiguration
    {
    }
}
