using System;
using OEMFDTContainer.Runtime.Callbacks;

namespace SydaRio.FdtContainer.DbAdapter
{
    /// <summary>
    /// One stored catalogue bitmap: its image id and the bitmap as PNG bytes. A list of these is
    /// the content of the bitmap file.
    /// </summary>
    [Serializable]
    internal class DtmBitmapItem
    {
        public DtmBitmapItem(FdtImageId imageId, byte[] data)
        {
            ImageId = imageId;
            Data = data;
        }

        public FdtImageId ImageId { get; private set; }

        public byte[] Data { get; private set; }
    }
}
