// Stands in for the FDT 2 standard's TypeInfo (Cynorix.Dtm): base of the device, module and block type
// descriptions a DTM supports.
using System;
using System.Collections.Generic;
using Fdt;

namespace Cynorix.Dtm
{
    public class TypeInfo
    {
        public string Descriptor { get; set; }

        protected TypeInfo()
        {
        }

        public TypeInfo(Guid deviceTypeId, IEnumerable<BusCategory> busCategories)
        {
            DeviceTypeId = deviceTypeId;
            BusCategories = new FdtList<BusCategory>(busCategories);
        }

        public Guid DeviceTypeId { get; }

        public FdtList<BusCategory> BusCategories { get; }
    }
}
