// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    /// <summary>A value read from a device during a scan, labelled with its protocol-specific key.</summary>
    [DataContract]
    public class DeviceScanValue
    {
        public DeviceScanValue(string id, string value)
        {
            Id = id;
            Value = value;
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
