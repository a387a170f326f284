// Stands in for the FDT 2 standard's Cynorix.Dtm.Network.ProtocolDeviceAddress: the base of a
// protocol's device address; the protocol gives it as a URI host name.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public abstract class ProtocolDeviceAddress
    {
        protected abstract string TransformDeviceAddress();
    }
}
