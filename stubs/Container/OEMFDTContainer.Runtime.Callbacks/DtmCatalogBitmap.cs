// Stand-in for the container's catalogue bitmap: a bitmap and the image id it is found by.
using System.Drawing;

namespace OEMFDTContainer.Runtime.Callbacks
{
    public class DtmCatalogBitmap
    {
        public DtmCatalogBitmap(FdtImageId imageId, Bitmap bitmap)
        {
            ImageId = imageId;
            Bitmap = bitmap;
        }

        public FdtImageId ImageId { get; private set; }
        public Bitmap Bitmap { get; private set; }
    }
}
