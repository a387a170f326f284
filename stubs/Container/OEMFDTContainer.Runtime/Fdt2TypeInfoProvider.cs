// Stands in for the container's Fdt2TypeInfoProvider: an FDT 2 DTM type with the TypeInfo its DTM reported.
using Cynorix.Dtm;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace OEMFDTContainer.Runtime
{
    public class Fdt2TypeInfoProvider : TypeInfoProvider
    {
        public Fdt2TypeInfoProvider(DeviceTypeInfoEntry entry) : base(entry)
        {
            Fdt2TypeInfo = entry.TypeInfo;
        }

        public TypeInfo Fdt2TypeInfo { get; private set; }
    }
}
