// Stand-in for Cynorix.Dtm.DeviceScanInfo<T>, the FDT 2 standard's scan result holding a protocol-specific scan info.
namespace Cynorix.Dtm
{
    public class DeviceScanInfo<TProtocolScanInfo> : DeviceScanInfo
    {
        public DeviceScanInfo(TProtocolScanInfo protocolSpecificScanInfo)
        {
            ProtocolSpecificScanInfo = protocolSpecificScanInfo;
        }

        public TProtocolScanInfo ProtocolSpecificScanInfo { get; private set; }
    }
}
