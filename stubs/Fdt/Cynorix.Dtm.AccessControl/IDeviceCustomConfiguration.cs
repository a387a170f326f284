// Stand-in for Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration, an interface of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.AccessControl
{
    public interface IDeviceCustomConfiguration
    {
    }
}
