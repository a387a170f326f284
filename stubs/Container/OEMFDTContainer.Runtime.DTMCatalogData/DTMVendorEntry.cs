// Stands in for the container's catalogue entry of a DTM vendor.
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    public class DTMVendorEntry
    {
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
