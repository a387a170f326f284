// Stands in for the container's Fdt12xTypeInfoProvider: an FDT 1.2 DTM type, named by its ProgId.
using System.Linq;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace OEMFDTContainer.Runtime
{
    public class Fdt12xTypeInfoProvider : TypeInfoProvider
    {
        public Fdt12xTypeInfoProvider(DeviceTypeInfoEntry entry) : base(entry)
        {
            DtmProgId = entry.ProgId;
            XmlDeviceTypeInfo = entry.FDTXml;
            DeviceClassificationEntry first = Classifications.FirstOrDefault();
            Classification = first != null ? first.Classification : null;
        }

        public string DtmProgId { get; private set; }

        public string Classification { get; private set; }

        public string XmlDeviceTypeInfo { get; private set; }
    }
}
