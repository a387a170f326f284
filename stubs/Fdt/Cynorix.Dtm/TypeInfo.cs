// Stands in for the FDT 2 standard's TypeInfo (Cynorix.Dtm): base of the device, module and block type
// descriptions a DTM supports.
namespace Cynorix.Dtm
{
    public abstract class TypeInfo
    {
        public string Descriptor { get; set; }

        /// <summary>Gets or sets the bus protocols the type speaks.</summary>
        public Fdt.FdtList<Fdt.BusCategory> BusCategories { get; set; }

        public string ProductName { get; set; }
    }
}
