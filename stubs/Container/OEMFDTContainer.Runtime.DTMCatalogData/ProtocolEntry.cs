// Stands in for the container's catalogue entry of a protocol with the device types requiring and supporting it.
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    public class ProtocolEntry
    {
        public string ProtocolID { get; set; }

        public string Name { get; set; }

        public DeviceTypeInfoEntry[] DevicesRequiringProtocol { get; set; } = new DeviceTypeInfoEntry[0];

        public DeviceTypeInfoEntry[] DevicesSupportingProtocol { get; set; } = new DeviceTypeInfoEntry[0];
    }
}
