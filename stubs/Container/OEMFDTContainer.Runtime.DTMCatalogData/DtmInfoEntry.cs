// Stands in for the container's catalogue entry of one DTM and the device types it serves.
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    public class DtmInfoEntry
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public string Date { get; set; }

        public DTMVendorEntry Vendor { get; set; }

        public FDTVersion FdtVersion { get; set; }

        public DeviceTypeInfoEntry[] DeviceTypes { get; set; } = new DeviceTypeInfoEntry[0];
    }
}
