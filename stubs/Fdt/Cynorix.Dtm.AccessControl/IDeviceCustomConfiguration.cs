// Stand-in for the FDT 2 standard's Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration interface.
namespace Cynorix.Dtm.AccessControl
{
    public interface IDeviceCustomConfiguration : ICustomConfiguration
    {
    }
}
