// Stands in for the FDT 2 standard's DeviceTypeInfo (Cynorix.Dtm): a device type's description.
// lorveZa.Model.Device.Fdt tells it from the other type infos by its DeviceClassifications property.
// Fdt.Transformers writes its Name and Version into FDT 1.2 documents.
using System.Collections.Generic;

namespace Cynorix.Dtm
{
    public class DeviceTypeInfo : TypeInfo
    {
        public List<string> DeviceClassifications { get; set; }

        public string Name { get; set; }

        public string Version { get; set; }
    }
}
