// Stand-in for the FDT 2 HART type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network.Hart
{
    /// <summary>A HART long (unique) address: manufacturer id, device type and the three-byte device id.</summary>
    [DataContract]
    public class HartLongAddress
    {
        public HartLongAddress(byte manufacturerId, byte deviceType, byte deviceId0, byte deviceId1, byte deviceId2)
        {
            Bytes = new[] { manufacturerId, deviceType, deviceId0, deviceId1, deviceId2 };
        }

        [DataMember]
        public byte[] Bytes { get; set; }

        public override string ToString() => System.BitConverter.ToString(Bytes);
    }
}
