// Stand-in for Cynorix.Communication.DeviceAddressInfo, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Communication
{
    public class DeviceAddressInfo
    {
    }
}
