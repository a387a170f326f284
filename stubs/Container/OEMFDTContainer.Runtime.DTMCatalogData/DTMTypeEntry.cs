// Stands in for the container's catalogue entry of a DTM category (its name in Type) and its device types.
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    public class DTMTypeEntry
    {
        public string Type { get; set; }

        public DeviceTypeInfoEntry[] DeviceTypes { get; set; } = new DeviceTypeInfoEntry[0];
    }
}
