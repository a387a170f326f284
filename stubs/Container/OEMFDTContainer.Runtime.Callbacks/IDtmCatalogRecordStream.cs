// Stand-in for the container's stream access to the DTM catalogue text.
using System.IO;

namespace OEMFDTContainer.Runtime.Callbacks
{
    public interface IDtmCatalogRecordStream
    {
        Stream OpenReadStream();
        Stream OpenWriteStream();
    }
}
