// Stand-in for the container's DTM catalogue: the installed device types, held in memory, with the
// catalogue's queries. Filters and sort orders are DataTable expressions over each entry kind's columns
// (device types: Id, Name, Version, Date, Vendor, Type, FdtVersion; protocols: ProtocolID, Name; the
// other entries: Name or Type), so the callers' filter strings work as written.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cynorix.Dtm;
using Fdt;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace OEMFDTContainer.Runtime
{
    public class DTMCatalog : IDTMCatalog
    {
        private readonly List<DeviceTypeInfoEntry> _deviceTypes = new List<DeviceTypeInfoEntry>();

        public DTMCatalog(IEnumerable<DeviceTypeInfoEntry> deviceTypes)
        {
            _deviceTypes.AddRange(deviceTypes);
        }

        public IList<DeviceTypeInfoEntry> DeviceTypes
        {
            get { return _deviceTypes; }
        }

        public DTMTypeEntry[] DTMTypeQuery(string filter, string sort)
        {
            var entries = _deviceTypes.GroupBy(d => d.DTMType)
                .Select(g => new DTMTypeEntry { Type = g.Key.ToString(), DeviceTypes = g.ToArray() });
            return Select(entries, filter, sort, "Type", e => e.Type);
        }

        public DeviceVendorEntry[] DeviceVendorQuery(string filter, string sort)
        {
            var entries = _deviceTypes.Where(d => d.Vendor != null).GroupBy(d => d.Vendor.Name)
                .Select(g => new DeviceVendorEntry { Name = g.Key, DeviceTypes = g.ToArray() });
            return Select(entries, filter, sort, "Name", e => e.Name);
        }

        public IEnumerable<IGrouping<string, DeviceClassificationEntry>> DeviceClassificationGroupedByClassificationQuery(string filter, string sort)
        {
            var entries = _deviceTypes.SelectMany(d => d.Classifications.Select(c => new { c.Classification, Device = d }))
                .GroupBy(x => x.Classification)
                .Select(g => new DeviceClassificationEntry { Id = g.Key, Classification = g.Key, DeviceTypes = g.Select(x => x.Device).ToArray() });
            return Select(entries, filter, sort, "Classification", e => e.Classification).GroupBy(e => e.Classification);
        }

        public ProtocolEntry[] ProtocolQuery(string filter, string sort)
        {
            var protocols = _deviceTypes.SelectMany(d => d.SupportedProtocols.Concat(d.RequiredProtocols))
                .GroupBy(p => p.ProtocolID)
                .Select(g => new ProtocolEntry
                                 {
                                     ProtocolID = g.Key,
                                     Name = g.First().Name,
                                     DevicesRequiringProtocol = _deviceTypes.Where(d => d.RequiredProtocols.Any(p => p.ProtocolID == g.Key)).ToArray(),
                                     DevicesSupportingProtocol = _deviceTypes.Where(d => d.SupportedProtocols.Any(p => p.ProtocolID == g.Key)).ToArray()
                                 });
            DataTable table = new DataTable();
            table.Columns.Add("ProtocolID", typeof(string));
            table.Columns.Add("Name", typeof(string));
            return Select(protocols, filter, sort, table, e => new object[] { e.ProtocolID, e.Name });
        }

        public DtmInfoEntry[] DTMInfoQuery(string filter, string sort)
        {
            var entries = _deviceTypes.Where(d => d.DTM != null).Select(d => d.DTM).Distinct();
            return Select(entries, filter, sort, "Name", e => e.Name);
        }

        public DeviceTypeInfoEntry[] DeviceTypeQuery(string filter, string sort)
        {
            DataTable table = new DataTable();
            foreach (string column in new[] { "Id", "Name", "Version", "Date", "Vendor", "Type", "FdtVersion" })
            {
                table.Columns.Add(column, typeof(string));
            }
            return Select(_deviceTypes, filter, sort, table,
                          d => new object[] { d.Id, d.Name, d.Version, d.Date, d.Vendor != null ? d.Vendor.Name : null, d.DTMType.ToString(), d.FdtVersion.ToString() });
        }

        /// <summary>The device types that can be placed on a channel of the given protocol: those requiring it.</summary>
        public DeviceTypeInfoEntry[] DeviceTypeByProtocolQuery(BusCategory protocol)
        {
            string id = protocol.ProtocolId.ToString();
            return _deviceTypes.Where(d => d.RequiredProtocols.Any(p => string.Equals(p.ProtocolID, id, StringComparison.OrdinalIgnoreCase))).ToArray();
        }

        public DTMCatalogEvents Events { get; } = new DTMCatalogEvents();

        /// <summary>
        /// Goes through the installed device types (this stand-in's list), reporting each as progress,
        /// and reports the count found; StopUpdate ends it early.
        /// </summary>
        public void Update()
        {
            _stopRequested = false;
            int found = 0;
            foreach (DeviceTypeInfoEntry deviceType in _deviceTypes.ToList())
            {
                if (_stopRequested)
                {
                    break;
                }
                found++;
                Events.OnProgress(this, new ProgressEventArgs(found * 100 / _deviceTypes.Count, true, deviceType.Name));
            }
            Events.OnChanged(this);
            Events.OnUpdated(this, found + " device types");
        }

        public void StopUpdate()
        {
            _stopRequested = true;
        }

        /// <summary>The catalogue lives in memory only; its entries (with their attributes) stay as they are.</summary>
        public void Save()
        {
        }

        private bool _stopRequested;

        public void Dispose()
        {
        }

        private static T[] Select<T>(IEnumerable<T> entries, string filter, string sort, string column, Func<T, object> value)
        {
            DataTable table = new DataTable();
            table.Columns.Add(column, typeof(string));
            return Select(entries, filter, sort, table, e => new[] { value(e) });
        }

        private static T[] Select<T>(IEnumerable<T> entries, string filter, string sort, DataTable table, Func<T, object[]> values)
        {
            List<T> list = entries.ToList();
            DataColumn index = table.Columns.Add("#", typeof(int));
            for (int i = 0; i < list.Count; i++)
            {
                DataRow row = table.NewRow();
                object[] rowValues = values(list[i]);
                for (int c = 0; c < rowValues.Length; c++)
                {
                    row[c] = rowValues[c] ?? DBNull.Value;
                }
                row[index] = i;
                table.Rows.Add(row);
            }
            return table.Select(filter ?? string.Empty, sort ?? string.Empty).Select(r => list[(int)r[index]]).ToArray();
        }
    }
}
