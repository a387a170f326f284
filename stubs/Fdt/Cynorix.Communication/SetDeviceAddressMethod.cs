// Stand-in for the FDT 2 standard's Cynorix.Communication.SetDeviceAddressMethod enumeration (how a parent sets the addresses of its children). No value is named by the parts that use it.
namespace Cynorix.Communication
{
    public enum SetDeviceAddressMethod
    {
    }
}
