// Stand-in for the container's DTM catalogue record: the catalogue text, its icons and bitmaps.
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace OEMFDTContainer.Runtime.Callbacks
{
    public interface IDtmCatalogRecord3 : IDBRecord2, IDisposable
    {
        string Load();
        void Save(string content);
        void SaveIcons(ReadOnlyCollection<DTMCatalogIcon> icons);
        ReadOnlyCollection<DTMCatalogIcon> LoadIcons();
        void ClearAllIcons();
        void SaveBitmaps(ReadOnlyCollection<DtmCatalogBitmap> bitmaps);
        void ClearAllBitmaps();
        ReadOnlyCollection<FdtImageId> LoadBitmapInfo();
        Bitmap LoadBitmap(FdtImageId bitmapId);
    }
}
