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

        /// <summary>Gets or sets the bus protocols the type speaks.</summary>
        public FdtList<BusCategory> BusCategories { get; set; }

        public string ProductName { get; set; }
    }
}
