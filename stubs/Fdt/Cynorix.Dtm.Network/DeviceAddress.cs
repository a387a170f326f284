// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    /// <summary>A device address in a network: its position (index) and, in the generic form, the protocol's address.</summary>
    [DataContract]
    public abstract class DeviceAddress
    {
        [DataMember]
        public int Index { get; set; }

        /// <summary>The id of the address as a data item of the network data.</summary>
        public int Id => Index;

        /// <summary>The protocol-specific address as the protocol writes it.</summary>
        public abstract string Address { get; }

        public abstract DeviceAddress Clone();
    }
}
