// Stand-in for Cynorix.Dtm.DeviceScanInfo, the FDT 2 standard's base of what a scan found about a device.
namespace Cynorix.Dtm
{
    public abstract class DeviceScanInfo
    {
    }
}
