// Stand-in for the FDT 2 standard's Cynorix.Dtm.Network.PortInfo data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class PortInfo : FdtDatatype<PortInfo>
    {
        public PortInfo()
        {
        }

        public PortInfo(FdtList<Port> ports)
        {
            Ports = ports;
        }

        /// <summary>Gets the device's ports.</summary>
        [DataMember]
        public FdtList<Port> Ports { get; private set; }
    }
}
