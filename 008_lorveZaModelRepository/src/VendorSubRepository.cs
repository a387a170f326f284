/*
 * Vendor sub-folder flagged as a vendor item and linked to its root VendorRepository.
 */
namespace lorveZa.Model.Repository
{
    public class VendorSubRepository : RepositoryFolderItem
    {
        public VendorSubRepository()
        {
            IsVendorItem = true;
        }

        public virtual VendorRepository RootRepository { get; set; }
    }
}
