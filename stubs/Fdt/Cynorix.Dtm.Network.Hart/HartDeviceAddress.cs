// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network.Hart
{

    /// <summary>A HART device address: the short (polling) address 0..63.</summary>
    [DataContract]
    public class HartDeviceAddress : ProtocolDeviceAddress
    {
        [DataMember]
        public int ShortAddress { get; set; }

        protected override string TransformDeviceAddress() => ShortAddress.ToString();
    }
}
