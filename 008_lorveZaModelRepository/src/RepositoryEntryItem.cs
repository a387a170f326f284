/*
 * Repository leaf item tying a device package to the file name of its stored blob.
 */
using lorveZa.Model.Device;

namespace lorveZa.Model.Repository
{
    public class RepositoryEntryItem : RepositoryBaseItem
    {
        public virtual DevicePackage DevicePackage
        {
            get;
            set;
        }

        public string BlobStorageFileName
        {
            get;
            set;
        }
    }
}
