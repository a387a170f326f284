// Stands in for the container's catalogue entry of a device classification and its device types.
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    public class DeviceClassificationEntry
    {
        public string Id { get; set; }

        public string Classification { get; set; }

        public DeviceTypeInfoEntry[] DeviceTypes { get; set; } = new DeviceTypeInfoEntry[0];

        public override string ToString()
        {
            return Classification;
        }
    }
}
