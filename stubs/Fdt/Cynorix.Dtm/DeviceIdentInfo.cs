// Stands in for the FDT 2 standard's DeviceIdentInfo (Cynorix.Dtm): how a device of a supported type
// identifies itself on a bus. lorveZa.Model.Device.Fdt only stores it as JSON.
namespace Cynorix.Dtm
{
    public class DeviceIdentInfo
    {
    }
}
