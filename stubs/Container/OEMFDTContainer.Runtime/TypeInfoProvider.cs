// Stands in for the container's TypeInfoProvider: a DTM type as the frame uses it (placement, properties),
// made from a catalogue entry; FDT 1.2 and FDT 2 types each have their own subclass.
using System;
using System.Linq;
using Cynorix.Dtm;
using Fdt;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace OEMFDTContainer.Runtime
{
    public abstract class TypeInfoProvider
    {
        protected TypeInfoProvider(DeviceTypeInfoEntry entry)
        {
            Id = entry.Id;
            Name = entry.Name;
            Vendor = entry.Vendor != null ? entry.Vendor.Name : null;
            Version = entry.Version;
            Date = entry.Date;
            DTMType = entry.DTMType;
            SupportedFDTVersion = entry.FdtVersion;
            HelpInfos = entry.HelpInfos ?? new HelpInfo[0];
            Classifications = entry.Classifications ?? new DeviceClassificationEntry[0];
            SupportedProtocols = ToBusCategories(entry.SupportedProtocols, BusCategory.CategoryType.Supported);
            RequiredProtocols = ToBusCategories(entry.RequiredProtocols, BusCategory.CategoryType.Required);
        }

        public static TypeInfoProvider Create(DeviceTypeInfoEntry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }
            if (entry.FdtVersion >= FDTVersion.FdtVersion2)
            {
                return new Fdt2TypeInfoProvider(entry);
            }
            return new Fdt12xTypeInfoProvider(entry);
        }

        /// <summary>The catalogue id of the device type.</summary>
        public string Id { get; private set; }

        public string Name { get; private set; }

        public string Vendor { get; private set; }

        public string Version { get; private set; }

        public string Date { get; private set; }

        public DtmCategory DTMType { get; private set; }

        public FDTVersion SupportedFDTVersion { get; private set; }

        public HelpInfo[] HelpInfos { get; private set; }

        public DeviceClassificationEntry[] Classifications { get; private set; }

        public BusCategory[] SupportedProtocols { get; private set; }

        public BusCategory[] RequiredProtocols { get; private set; }

        private static BusCategory[] ToBusCategories(ProtocolEntry[] protocols, BusCategory.CategoryType type)
        {
            return (protocols ?? new ProtocolEntry[0])
                .Select(p => new BusCategory(new Guid(p.ProtocolID), p.Name, type)).ToArray();
        }
    }
}
