// Stand-in for Cynorix.Dtm.Network.ProtocolDeviceAddress, the FDT 2 base of a protocol's device address; ToString gives the protocol's text form (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public abstract class ProtocolDeviceAddress
    {
        protected abstract string TransformDeviceAddress();

        public override string ToString()
        {
            return TransformDeviceAddress();
        }
        public ProtocolDeviceAddress Clone() => (ProtocolDeviceAddress)MemberwiseClone();
    }
}
