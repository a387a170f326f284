// Stands in for the FDT 2 standard's Cynorix.Dtm.DeviceScanInfo<T>: a scan result wrapping the
// protocol's own scan info (T), so the frame reads it through DeviceScanInfo.
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    [DataContract]
    public class DeviceScanInfo<T> : DeviceScanInfo where T : ProtocolDeviceScanInfo
    {
        public DeviceScanInfo(T protocolSpecificInfo)
        {
            ProtocolSpecificInfo = protocolSpecificInfo;
        }

        [DataMember(IsRequired = true)]
        public T ProtocolSpecificInfo { get; private set; }

        /// <summary>The protocol's own scan info (the same as <see cref="ProtocolSpecificInfo"/>).</summary>
        public T ProtocolSpecificDeviceScanInfo => ProtocolSpecificInfo;

        protected override ProtocolDeviceScanInfo GetProtocolDeviceScanInfo()
        {
            return ProtocolSpecificInfo;
        }
    }
}
