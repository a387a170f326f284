using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using OEMFDTContainer.Runtime.Callbacks;
using SydaRio.FdtContainer.DbAdapter.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter
{
    /// <summary>
    /// The CatalogRecord class implements the CatalogRecord2 functionality. A CatalogRecord (Or rather a Catalog) is
    /// simply an XML file of a specific format that contains a tree how all the imported DTMs are structured and also
    /// the structure of the groups and categories that are imported.
    ///
    /// DTM ICON OVERVIEW:
    /// ==================
    /// The catalog icons are all saved in a sub directory named Icons in the directory of the catalog file.
    ///
    /// This sub directory contains again sub directories named after the TypeInfoId of the device types
    /// which contain the icons as ICO files.
    ///
    /// Structue Example:
    /// *****************
    /// Containertool.exe
    /// FDTCatalog.xml
    /// Icons\
    /// 82eee949-6f97-4439-bb7c-880cbceed0d6\
    /// 68ea2b32-223d-48f9-8690-c4931072cf22.ico
    /// 78ef5a10-830a-1018-9e2f-00e0226438ba.ico
    /// bad436bc-db2d-48e3-b11f-6ac8869c39a2\
    /// 58ea2b32-223d-48f9-8690-c4931072cf26.ico
    /// 68ea2b32-223d-48f9-8690-c4931072cf24.ico
    /// 81fdfc74-6dbe-469c-9469-586b2fa453b2.ico
    /// 82eee949-6f97-4439-bb7c-880cbceed0d6.ico
    /// aa442db1-d33-4d82-8dd5-37727444c6e.ico
    /// fce7bb96-c9f0-49c1-b4dc-e5929cb073fe.ico
    /// MyNewDtm.Default.ico
    /// </summary>
    internal class DTMCatalogRecord : DBRecord2, IDtmCatalogRecord3, IDtmCatalogRecordStream
    {
        /// <summary>
        /// Serializes writes to the catalogue file between Save and OpenWriteStream within this
        /// instance only; Load and OpenReadStream do not take it.
        /// </summary>
        private readonly object _dtmCatalogueContentLock;

        private readonly string _dtmCatalogueLocation;
        private readonly DTMCatalogBitmaps _bitmaps;

        /// <summary>
        /// Initializes a new instance of the <see cref="DTMCatalogRecord"/> class.
        /// </summary>
        /// <param name="dtmCatalogueLocation">The location of the DTM catalog.</param>
        public DTMCatalogRecord(string dtmCatalogueLocation)
        {
            _dtmCatalogueLocation = dtmCatalogueLocation;
            _bitmaps = new DTMCatalogBitmaps(dtmCatalogueLocation);

            string dir = Path.GetDirectoryName(dtmCatalogueLocation);
            if (dir != null && !Directory.Exists(dir))
            {
                // Creates the catalogue directory up front so later writes do not fail on a
                // missing folder.
                Directory.CreateDirectory(dir);
            }
            _dtmCatalogueContentLock = new object();
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // no resources to dispose
        }

        /// <summary>
        /// Loads the content of the DTM catalog file.
        /// </summary>
        /// <returns>The content of the catalog file.</returns>
        public string Load()
        {
            if (!File.Exists(_dtmCatalogueLocation))
            {
                // A missing catalogue reads as empty content rather than an error.
                return string.Empty;
            }

            return File.ReadAllText(_dtmCatalogueLocation);
        }

        /// <summary>
        /// Saves the given content into the DTM catalog file.
        /// </summary>
        /// <param name="content">The content to be saved.</param>
        /// <exception cref="DataRecordNotLockedException">
        /// Thrown when an attempt is made to write to a catalog record which it not locked for writing access.
        /// </exception>
        public void Save(string content)
        {
            if (!IsLocked)
            {
                throw new DataRecordNotLockedException(
                    DbAdapterResource.DataRecordNotLockedExceptionCouldNotSaveDtmCatalog);
            }

            lock (_dtmCatalogueContentLock)
            {
                // WriteAllText fails on a read-only file, so the attribute is cleared first.
                RemoveReadonlyAttributeOfCatalogFile();
                File.WriteAllText(_dtmCatalogueLocation, content);
            }
            // Raised outside the lock so handlers that read the catalogue cannot block on it.
            RaiseDataChangedEvent();
        }

        /// <summary>
        /// Saves the given icons to the DTM catalog.
        /// </summary>
        /// <param name="icons">The icons to save.</param>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="icons"/> was <c>null</c>.
        /// </exception>
        /// <exception cref="DataRecordNotLockedException">
        /// Thrown when an attempt is made to write to a catalog record which it not locked for writing access.
        /// </exception>
        public void SaveIcons(ReadOnlyCollection<DTMCatalogIcon> icons)
        {
            if (icons == null)
            {
                throw new ArgumentNullException("icons");
            }
            if (!IsLocked)
            {
                throw new DataRecordNotLockedException(
                    DbAdapterResource.DataRecordNotLockedExceptionCouldNotSaveDtmCatalog);
            }
            // Unlike Save, no change notification is raised after icons are written.
            var catalogIcons = new DTMCatalogIcons(_dtmCatalogueLocation);
            catalogIcons.SaveIcons(icons);
        }

        /// <summary>
        /// Loads the DTM catalog icons from the DTM catalog.
        /// </summary>
        /// <returns>A collection of catalog icons.<br />
        /// Returns an empty collection when none are available.</returns>
        public ReadOnlyCollection<DTMCatalogIcon> LoadIcons()
        {
            var catalogIcons = new DTMCatalogIcons(_dtmCatalogueLocation);
            return catalogIcons.LoadIcons();
        }

        /// <summary>
        /// Removes all icons from the DTM catalog.
        /// </summary>
        public void ClearAllIcons()
        {
            var catalogIcons = new DTMCatalogIcons(_dtmCatalogueLocation);
            catalogIcons.ClearAllIcons();
        }

        /// <summary>
        /// Saves the DTM catalog bitmaps to the DTM catalog.
        /// </summary>
        /// <param name="bitmaps">The bitmaps to save.</param>
        public void SaveBitmaps(ReadOnlyCollection<DtmCatalogBitmap> bitmaps)
        {
            // Bitmap writes go through without the lock check or change notification the catalogue
            // and icon writes use.
            _bitmaps.SaveBitmaps(bitmaps);
        }

        /// <summary>
        /// Removes all bitmaps from the DTM catalog.
        /// </summary>
        public void ClearAllBitmaps()
        {
            _bitmaps.ClearAllBitmaps();
        }

        /// <summary>
        /// Returns all bitmap IDs present in the DTM catalog.
        /// </summary>
        /// <returns>Returns the bitmap IDs present in the DTM catalog.
        /// Returns an empty list if there are none available.</returns>
        public ReadOnlyCollection<FdtImageId> LoadBitmapInfo()
        {
            return _bitmaps.LoadBitmapInfo();
        }

        /// <summary>
        /// Loads the DTM catalog bitmap associated with the bitmap ID.
        /// </summary>
        /// <param name="bitmapId">The ID of the bitmap to load.</param>
        /// <returns>The bitmap associated with the given bitmap ID.</returns>
        public Bitmap LoadBitmap(FdtImageId bitmapId)
        {
            return _bitmaps.LoadBitmap(bitmapId);
        }

        #region DTMCatalogRecordStream Interface

        /// <summary>
        /// Opens a read-only data stream for a DTM Catalog.
        /// </summary>
        /// <returns>
        /// A Stream object for the reading data, if successful.<br />
        /// Returns <c>null</c>, otherwise.
        /// </returns>
        public Stream OpenReadStream()
        {
            if (!File.Exists(_dtmCatalogueLocation))
            {
                // Null signals a missing catalogue; callers must check before reading.
                return null;
            }

            return new FileStream(_dtmCatalogueLocation, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        /// <summary>
        /// Accesses a read/write data stream at the current location.
        /// </summary>
        /// <returns>
        /// A Stream object for the writing data, if successful.<br />
        /// Returns <c>null</c>, otherwise.
        /// </returns>
        /// <exception cref="DataRecordNotLockedException">
        /// Thrown when an attempt is made to write to a catalog record which it not locked for writing access.
        /// </exception>
        public Stream OpenWriteStream()
        {
            if (!IsLocked)
            {
                throw new DataRecordNotLockedException(
                    DbAdapterResource.DataRecordNotLockedExceptionCouldNotSaveDtmCatalog);
            }

            lock (_dtmCatalogueContentLock)
            {
                RemoveReadonlyAttributeOfCatalogFile();
                // The stream is returned out of the lock, so the lock only covers opening it; the
                // caller owns and must dispose it, and FileShare.None blocks other readers until
                // then.
                return new FileStream(_dtmCatalogueLocation, FileMode.Create, FileAccess.Write, FileShare.None);
            }
        }

        /// <summary>
        /// Removes all read-only attributes of the catalog file.
        /// </summary>
        private void RemoveReadonlyAttributeOfCatalogFile()
        {
            if (!File.Exists(_dtmCatalogueLocation))
            {
                return;
            }

            var fileInfo = new FileInfo(_dtmCatalogueLocation);
            if (!fileInfo.IsReadOnly)
            {
                return;
            }

            // The attributes are checked again because clearing IsReadOnly through FileInfo may
            // already have removed the flag.
            fileInfo.IsReadOnly = false;
            FileAttributes attributes = File.GetAttributes(_dtmCatalogueLocation);
            if ((attributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
            {
                return;
            }
            File.SetAttributes(_dtmCatalogueLocation, attributes & ~FileAttributes.ReadOnly);
        }

        #endregion
    }
}
