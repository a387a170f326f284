// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;
using Cynorix.Dtm.Network;

namespace Cynorix.Dtm
{

    /// <summary>A device found by a scan, with the protocol's scan result.</summary>
    [DataContract]
    public abstract class DeviceScanInfo
    {
        public abstract ProtocolDeviceScanInfo ProtocolScanInfo { get; }
    }
}
