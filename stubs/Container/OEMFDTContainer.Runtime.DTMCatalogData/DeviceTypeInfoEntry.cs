// Stands in for the container's catalogue entry of one device type: what the catalogue knows of a device a DTM serves.
using System.Drawing;
using Cynorix.Dtm;
using Fdt;

namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    public class DeviceTypeInfoEntry
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Version { get; set; }

        public string Date { get; set; }

        public DeviceVendorEntry Vendor { get; set; }

        public FDTVersion FdtVersion { get; set; }

        public DtmCategory DTMType { get; set; }

        public Icon DeviceIcon { get; set; }

        public DeviceClassificationEntry[] Classifications { get; set; } = new DeviceClassificationEntry[0];

        public ProtocolEntry[] SupportedProtocols { get; set; } = new ProtocolEntry[0];

        public ProtocolEntry[] RequiredProtocols { get; set; } = new ProtocolEntry[0];

        public HelpInfo[] HelpInfos { get; set; } = new HelpInfo[0];

        public DtmInfoEntry DTM { get; set; }

        public ICustomAttributes CustomAttributes { get; } = new CustomAttributes();

        /// <summary>The type's description as the DTM gives it: FDT 1.2 DtmDeviceType XML or an FDT 2 TypeInfo data contract.</summary>
        public string FDTXml { get; set; }

        /// <summary>FDT 1.2: the DTM's COM ProgId.</summary>
        public string ProgId { get; set; }

        /// <summary>FDT 2: the type info the DTM reported.</summary>
        public TypeInfo TypeInfo { get; set; }
    }
}
