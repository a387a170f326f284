/*
 * Stores catalogue bitmaps as PNG bytes keyed by image id, in one binary-serialized list file
 * beside the catalogue. Every public method takes the same lock and reads the whole file through
 * LoadItems. SaveBitmaps merges into that list and rewrites the file in full, so calls on one
 * instance never interleave a read with a write.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using OEMFDTContainer.Runtime.Callbacks;
using OEMFDTContainer.Runtime.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter
{
    /// <summary>
    /// Keeps the catalogue bitmaps in one file, "Bitmaps.bin", beside the catalogue: a serialized
    /// list of DtmBitmapItem, read back through the version independent binder.
    /// </summary>
    internal class DTMCatalogBitmaps
    {
        private const string BitmapFileName = "Bitmaps.bin";

        private readonly object _fileLock = new object();
        private readonly string _bitmapFile;

        public DTMCatalogBitmaps(string dtmCatalogueLocation)
        {
            string dir = Path.GetDirectoryName(dtmCatalogueLocation);
            // GetDirectoryName returns null for a root path; in that case the file name alone is
            // used, relative to the working directory.
            _bitmapFile = Path.Combine(dir ?? string.Empty, BitmapFileName);
        }

        /// <summary>
        /// Adds the bitmaps to the stored ones; a bitmap with a stored image id replaces the old one.
        /// </summary>
        public void SaveBitmaps(ReadOnlyCollection<DtmCatalogBitmap> bitmaps)
        {
            // Reading, merging and writing happen under one lock, so two saves on this instance
            // cannot drop each other's bitmaps.
            lock (_fileLock)
            {
                List<DtmBitmapItem> items = LoadItems();
                foreach (var bitmap in bitmaps)
                {
                    // Removing by id first makes the newest bitmap win, also when one id appears
                    // twice in a single call: with ids A and A, the second A is the one kept.
                    items.RemoveAll(item => item.ImageId.Equals(bitmap.ImageId));
                    using (var stream = new MemoryStream())
                    {
                        bitmap.Bitmap.Save(stream, ImageFormat.Png);
                        items.Add(new DtmBitmapItem(bitmap.ImageId, stream.ToArray()));
                    }
                }
                try
                {
                    // FileMode.Create truncates an existing file, so the list written here
                    // replaces the old contents entirely.
                    using (var stream = new FileStream(_bitmapFile, FileMode.Create, FileAccess.Write))
                    {
                        new BinaryFormatter().Serialize(stream, items);
                    }
                }
                catch (IOException exception)
                {
                    // Only IO failures are wrapped; serialization errors pass through unchanged.
                    throw new DBAdapterRecordWriteException("Failed to save the catalog bitmaps.", exception);
                }
            }
        }

        public void ClearAllBitmaps()
        {
            lock (_fileLock)
            {
                if (File.Exists(_bitmapFile))
                {
                    File.Delete(_bitmapFile);
                }
            }
        }

        public ReadOnlyCollection<FdtImageId> LoadBitmapInfo()
        {
            lock (_fileLock)
            {
                return LoadItems().Select(item => item.ImageId).ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Returns null when no bitmap is stored under the id.
        /// </summary>
        public Bitmap LoadBitmap(FdtImageId bitmapId)
        {
            lock (_fileLock)
            {
                DtmBitmapItem found = LoadItems().FirstOrDefault(item => item.ImageId.Equals(bitmapId));
                // The stored PNG bytes are decoded into a new Bitmap on each call.
                return found == null ? null : new Bitmap(new MemoryStream(found.Data));
            }
        }

        private List<DtmBitmapItem> LoadItems()
        {
            // A missing file counts as an empty store, so the first save creates the file.
            if (!File.Exists(_bitmapFile))
            {
                return new List<DtmBitmapItem>();
            }
            try
            {
                using (var stream = new FileStream(_bitmapFile, FileMode.Open, FileAccess.Read))
                {
                    var formatter = new BinaryFormatter { Binder = new DbAdapterVersionIndepenentDeserializationBinder() };
                    return (List<DtmBitmapItem>)formatter.Deserialize(stream);
                }
            }
            catch (System.Exception exception)
            {
                // Any read failure, including content that is not such a list, is raised as a read
                // exception.
                throw new DBAdapterRecordReadException("Invalid catalog bitmap file.", exception);
            }
        }
    }
}
