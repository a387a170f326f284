// Stands in for the FDT 2 standard's Cynorix.Dtm.Network.DeviceAddress: a device address as the
// frame holds it, whatever the protocol.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public abstract class DeviceAddress
    {
    }
}
