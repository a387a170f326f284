// Stands in for the container's catalogue entry of a device vendor and its device types.
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    public class DeviceVendorEntry
    {
        public string Name { get; set; }

        public DeviceTypeInfoEntry[] DeviceTypes { get; set; } = new DeviceTypeInfoEntry[0];

        public override string ToString()
        {
            return Name;
        }
    }
}
