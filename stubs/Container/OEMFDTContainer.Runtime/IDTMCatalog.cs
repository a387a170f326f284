// Stands in for the container's IDTMCatalog: queries over the installed DTMs and device types.
// filter is a DataTable-style expression over the entry's columns (e.g. "ProtocolID = 'x' OR ProtocolID = 'y'"),
// sort a column list; empty strings mean everything in catalogue order.
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace OEMFDTContainer.Runtime
{
    public interface IDTMCatalog : IDisposable
    {
        DTMTypeEntry[] DTMTypeQuery(string filter, string sort);

        DeviceVendorEntry[] DeviceVendorQuery(string filter, string sort);

        IEnumerable<IGrouping<string, DeviceClassificationEntry>> DeviceClassificationGroupedByClassificationQuery(string filter, string sort);

        ProtocolEntry[] ProtocolQuery(string filter, string sort);

        DtmInfoEntry[] DTMInfoQuery(string filter, string sort);

        DeviceTypeInfoEntry[] DeviceTypeQuery(string filter, string sort);

        DeviceTypeInfoEntry[] DeviceTypeByProtocolQuery(BusCategory protocol);

        DTMCatalogEvents Events { get; }

        /// <summary>Looks for installed DTMs again, reporting progress, then Updated.</summary>
        void Update();

        void StopUpdate();

        void Save();
    }
}
