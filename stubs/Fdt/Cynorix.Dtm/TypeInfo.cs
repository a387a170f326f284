// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Collections.Generic;
using Fdt;

namespace Cynorix.Dtm
{

    /// <summary>What the frame tells a parent about a child DTM's device type: its identity and bus categories.</summary>
    public class TypeInfo
    {
        public TypeInfo(Guid deviceTypeId, IEnumerable<BusCategory> busCategories)
        {
            DeviceTypeId = deviceTypeId;
            BusCategories = new FdtList<BusCategory>(busCategories);
        }

        public Guid DeviceTypeId { get; }

        public FdtList<BusCategory> BusCategories { get; }
    }
}
