// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    /// <summary>Base of a protocol's device address; the protocol renders it as text.</summary>
    [DataContract]
    public abstract class ProtocolDeviceAddress
    {
        /// <summary>The address as the protocol writes it.</summary>
        public string Address => TransformDeviceAddress();

        protected abstract string TransformDeviceAddress();

        public override string ToString() => TransformDeviceAddress();
    }
}
