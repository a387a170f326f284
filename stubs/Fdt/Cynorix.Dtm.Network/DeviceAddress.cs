// Stand-in for Cynorix.Dtm.Network.DeviceAddress, the FDT 2 standard's device address of a DTM on a bus.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public abstract class DeviceAddress
    {
        [DataMember]
        public int Id { get; set; }
    }
}
