// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;
using Cynorix.Dtm.Network;

namespace Cynorix.Dtm
{

    /// <summary>A found device with its protocol-specific scan result.</summary>
    [DataContract]
    public class DeviceScanInfo<T> : DeviceScanInfo where T : ProtocolDeviceScanInfo
    {
        public DeviceScanInfo(T protocolSpecificDeviceScanInfo)
        {
            ProtocolSpecificDeviceScanInfo = protocolSpecificDeviceScanInfo;
        }

        [DataMember]
        public T ProtocolSpecificDeviceScanInfo { get; set; }

        public override ProtocolDeviceScanInfo ProtocolScanInfo => ProtocolSpecificDeviceScanInfo;
    }
}
