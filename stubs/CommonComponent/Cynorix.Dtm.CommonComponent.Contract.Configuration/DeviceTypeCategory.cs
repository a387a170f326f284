// Stand-in for the DTM component runtime's DeviceTypeCategory: what a device type is in the network.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public enum DeviceTypeCategory
    {
        Main,
        Module,
        Device,
        Configuration,
        Gateway,
        Communication,
    }
}
