// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    /// <summary>Base of a protocol's device address; the protocol renders it as text (ToString).</summary>
    [DataContract]
    public abstract class ProtocolDeviceAddress
    {
        protected abstract string TransformDeviceAddress();

        public override string ToString() => TransformDeviceAddress();

        public ProtocolDeviceAddress Clone() => (ProtocolDeviceAddress)MemberwiseClone();
    }
}
