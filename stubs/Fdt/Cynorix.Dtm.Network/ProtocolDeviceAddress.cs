// Stand-in for Cynorix.Dtm.Network.ProtocolDeviceAddress, the FDT 2 standard's base of a protocol's device address.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public abstract class ProtocolDeviceAddress
    {
    }
}
