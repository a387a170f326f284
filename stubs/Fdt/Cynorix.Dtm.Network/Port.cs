// Stand-in for Cynorix.Dtm.Network.Port, a data type of the FDT 2 standard: one port of a device with the physical
// and data link layers it offers (only what the parts call).
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class Port
    {
        public Port(string id, string label, string name, string portType, bool isRedundant, int index, FdtList<PhysicalLayer> physicalLayers, FdtList<DataLinkLayer> dataLinkLayers)
        {
            Id = id;
            Label = label;
            Name = name;
            PortType = portType;
            IsRedundant = isRedundant;
            Index = index;
            PhysicalLayers = physicalLayers;
            DataLinkLayers = dataLinkLayers;
        }

        [DataMember]
        public string Id { get; private set; }

        [DataMember]
        public string Label { get; private set; }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public string PortType { get; private set; }

        [DataMember]
        public bool IsRedundant { get; private set; }

        [DataMember]
        public int Index { get; private set; }

        [DataMember]
        public FdtList<PhysicalLayer> PhysicalLayers { get; private set; }

        [DataMember]
        public FdtList<DataLinkLayer> DataLinkLayers { get; private set; }
    }
}
