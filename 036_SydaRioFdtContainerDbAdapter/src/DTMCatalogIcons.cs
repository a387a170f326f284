using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using OEMFDTContainer.Runtime.Callbacks;
using OEMFDTContainer.Runtime.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter
{
    /// <summary>
    /// Performs icon loading and storing for a DTM catalogue. 
    /// </summary>
    internal class DTMCatalogIcons
    {
        /// <summary>
        /// Null when the catalogue location has no directory part; every method below then fails or
        /// treats the icon store as absent.
        /// </summary>
        private readonly string _iconPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="DTMCatalogIcons"/> class.
        /// </summary>
        /// <param name="dtmCatalogueLocation">The location of the DTM catalogue file for which to load icons.</param>
        public DTMCatalogIcons(string dtmCatalogueLocation)
        {
            _iconPath = GetIconPath(dtmCatalogueLocation);
        }

        /// <summary>
        /// Saves the given icons to the DTM catalog.
        /// </summary>
        /// <param name="icons">The icons to save.</param>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="icons"/> was <c>null</c>.
        /// </exception>
        public void SaveIcons(ReadOnlyCollection<DTMCatalogIcon> icons)
        {
            if (icons == null)
            {
                throw new ArgumentNullException("icons");
            }
            // One folder per TypeInfoId, so icons of the same device are written together with a
            // single map file.
            foreach (var iconsPerDevice in CollectIconByDevice(icons))
            {
                iconsPerDevice.Save();
            }
        }

        /// <summary>
        /// Loads all stored icons and returns them.
        /// </summary>
        /// <returns>
        /// The icons contained in the DTM catalog.
        /// </returns>
        public ReadOnlyCollection<DTMCatalogIcon> LoadIcons()
        {
            var iconList = new List<DTMCatalogIcon>();
            // A catalogue that never saved icons has no Icons folder; that yields an empty
            // collection, not an error.
            if (Directory.Exists(_iconPath))
            {
                foreach (var directory in Directory.GetDirectories(_iconPath))
                {
                    LoadDeviceIcons(directory, iconList);
                }
            }
            return iconList.AsReadOnly();
        }

        /// <summary>
        /// Clears all icons of the catalogue.
        /// </summary>
        public void ClearAllIcons()
        {
            // Delete only the sub directories, not the whole directory, because the
            // top directory is arbitrary and could contain other files!
            if (!Directory.Exists(_iconPath))
            {
                return;
            }
            
            // delete each device directory seperately to catch possible input/output or unauthorized access exceptions at this level
            foreach (string iconDirectory in Directory.GetDirectories(_iconPath))
            {
                // A folder that cannot be deleted is skipped so the remaining device folders are
                // still cleared; the call never reports a partial clear.
                try
                {
                    Directory.Delete(iconDirectory, recursive: true);
                }
                catch (IOException)
                {
                    // do nothing!
                }
                catch (UnauthorizedAccessException)
                {
                    // do nothing!
                }
            }           
        }

        private static string GetIconPath(string dtmCatalogueLocation)
        {
            // Path.GetDirectoryName returns null for a root path or null input, and then there is
            // no icon folder.
            string dirPath = Path.GetDirectoryName(dtmCatalogueLocation);
            if (dirPath != null)
            {
                dirPath = Path.Combine(dirPath, "Icons");
                return dirPath;
            }
            return null;
        }

        private static void LoadDeviceIcons(string directory, List<DTMCatalogIcon> catalogIcons)
        {
            if (!Directory.Exists(directory))
            {
                return;
            }

            // Throws DBAdapterRecordReadException when the folder name is not a GUID, so a stray
            // subfolder under Icons aborts the whole load.
            DeviceIcons device = DeviceIcons.Load(directory);
            catalogIcons.AddRange(device.Icons);
        }

        /// <summary>
        /// Collects multiple icons sorted by device. 
        /// </summary>
        /// <param name="icons">The icons to collect.</param>
        /// <returns>A list of device icons.</returns>
        private IEnumerable<DeviceIcons> CollectIconByDevice(IEnumerable<DTMCatalogIcon> icons)
        {
            // Icons are grouped by TypeInfoId; order within a device follows the input order, and
            // duplicate ids are dropped by DeviceIcons.Add.
            var iconMap = new Dictionary<Guid, DeviceIcons>();
            foreach (var icon in icons)
            {
                var typeInfoId = icon.TypeInfoId;
                DeviceIcons device;
                if (!iconMap.TryGetValue(typeInfoId, out device))
                {
                    device = new DeviceIcons(_iconPath, icon.TypeInfoId);
                    iconMap.Add(typeInfoId, device);
                }
                device.Add(icon);
            }
            return iconMap.Values.ToList();
        }

        /// <summary>
        /// Represents icons for one device.
        /// </summary>
        private class DeviceIcons
        {
            /// <summary>
            /// Binary-serialized map from icon id to the GUID used as its file name, so ids that
            /// are not valid file names can still be stored.
            /// </summary>
            private const string MapFileName = "IconId.map";

            private readonly Guid _typeInfoId;
            private readonly string _baseFolder;
            private readonly Dictionary<string, string> _iconMap;
            private readonly List<DTMCatalogIcon> _icons;

            /// <summary>
            /// Initializes a new instance of the <see cref="DeviceIcons"/> class.
            /// </summary>
            /// <param name="iconPath">The path to the icons directory.</param>
            /// <param name="typeInfoId">The type info identifier of the device.</param>
            public DeviceIcons(string iconPath, Guid typeInfoId)
            {
                _typeInfoId = typeInfoId;
                // Format "D" gives the hyphenated form without braces, which Load parses back from
                // the folder name.
                _baseFolder = Path.Combine(iconPath, _typeInfoId.ToString("D"));
                _iconMap = new Dictionary<string, string>();
                _icons = new List<DTMCatalogIcon>();
            }

            /// <summary>
            /// Gets the icons of the device.
            /// </summary>
            public ReadOnlyCollection<DTMCatalogIcon> Icons
            {
                get { return _icons.AsReadOnly(); }
            }

            /// <summary>
            /// Loads the device icons from the given directory.
            /// </summary>
            /// <param name="deviceIconPath">The directory that contains the device icons.</param>
            /// <returns>Returns a <see cref="DeviceIcons"/> object that contains all loaded device icons.</returns>
            /// <exception cref="ArgumentNullException">
            ///   <paramref name="deviceIconPath"/> was <c>null</c>.
            /// </exception>
            /// <exception cref="DBAdapterRecordReadException">
            /// An error occurred while loading the icon information.
            /// </exception>
            public static DeviceIcons Load(string deviceIconPath)
            {
                if (deviceIconPath == null)
                {
                    throw new ArgumentNullException("deviceIconPath");
                }

                try
                {
                    DirectoryInfo info = new DirectoryInfo(deviceIconPath);
                    // The folder name must parse as a GUID; the Guid constructor throws otherwise
                    // and the error is wrapped below.
                    Guid typeInfoId = new Guid(info.Name);
                    // Rebuilds the base folder from the parent so the instance points at the same
                    // directory it was loaded from.
                    var device = new DeviceIcons(info.Parent != null ? info.Parent.FullName : string.Empty, typeInfoId);
                    device.LoadIcons();
                    return device;
                }
                catch (Exception exception)
                {
                    throw new DBAdapterRecordReadException(
                        DbAdapterResource.DbAdapterRecordReadExceptionErrorWhileLoadingIconFromCatalog, exception);
                }
            }

            /// <summary>
            /// Adds the given <paramref name="catalogIcon"/> to the device icons.
            /// </summary>
            /// <param name="catalogIcon">The catalog icon to add.</param>
            /// <exception cref="ArgumentNullException">
            ///   <paramref name="catalogIcon"/> was <c>null</c>.
            /// </exception>
            /// <exception cref="ArgumentException">
            /// The given <paramref name="catalogIcon"/> doesn't belong to the device icons.
            /// </exception>
            public void Add(DTMCatalogIcon catalogIcon)
            {
                if (catalogIcon == null)
                {
                    throw new ArgumentNullException("catalogIcon");
                }
                if (catalogIcon.TypeInfoId != _typeInfoId)
                {
                    throw new ArgumentException("Added icon of different device type.", "catalogIcon");
                }
                // First icon with a given id wins; a later one with the same id is silently
                // ignored rather than overwriting it.
                if (_icons.Exists(i => i.Id == catalogIcon.Id))
                {
                    // already added
                    return;
                }
                // Every save gets fresh file names, so files from an earlier save with another map
                // stay on disk beside the new ones.
                _iconMap.Add(catalogIcon.Id, Guid.NewGuid().ToString("D"));
                _icons.Add(catalogIcon);
            }

            /// <summary>
            /// Saves the device icons.
            /// </summary>
            public void Save()
            {
                try
                {
                    if (!Directory.Exists(_baseFolder))
                    {
                        // The map is written before the icons; if an icon write fails, the map can
                        // name files that do not exist, and a later load throws.
                        Directory.CreateDirectory(_baseFolder);
                    }
                    SaveIconMap();
                    SaveIcons();
                }
                catch (Exception exception)
                {
                    throw new DBAdapterRecordWriteException("Failed to save an icon.", exception);
                }
            }

            /// <summary>
            /// Loads the device icon from a file.
            /// </summary>
            /// <param name="filename">The name of the icon file to load.</param>
            /// <returns>Returns the icon loaded from the file.</returns>
            /// <exception cref="ArgumentNullException">
            ///   <paramref name="filename"/> was <c>null</c>.
            /// </exception>
            /// <exception cref="ArgumentException">
            ///   <paramref name="filename"/> was not an absolute path.
            /// </exception>
            private static Icon LoadIconFromFile(string filename)
            {
                // Callers build the path from _baseFolder; a relative name is rejected rather than
                // resolved against the working directory.
                if (!Path.IsPathRooted(filename))
                {
                    throw new ArgumentException("Filename must be an absolute path.", "filename");
                }

                try
                {
                    if (!File.Exists(filename))
                    {
                        // Null here becomes a catalogue icon with a null Icon, not an error.
                        return null;
                    }
                    using (var fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                    {
                        return new Icon(fileStream);
                    }
                }
                catch (IOException)
                {
                    return null;
                }
                catch (UnauthorizedAccessException)
                {
                    return null;
                }
            }

            /// <summary>
            /// Gets the map file path.
            /// </summary>
            /// <returns>The path to the map file.</returns>
            private string GetMapFilePath()
            {
                return Path.Combine(_baseFolder, MapFileName);
            }

            /// <summary>
            /// Saves the icon map.
            /// Saves mapping of icon ids as serialized file.
            /// </summary>
            private void SaveIconMap()
            {
                // FileMode.Create truncates any earlier map, so the stored map only ever holds the
                // icons of the latest save.
                using (var fStream = new FileStream(GetMapFilePath(), FileMode.Create, FileAccess.Write))
                {
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(fStream, _iconMap);
                }
            }

            /// <summary>
            /// Loads the icon map.
            /// </summary>
            /// <exception cref="DBAdapterRecordReadException">
            /// An exception occurred while reading icon map.
            /// </exception>
            private void LoadIconMap()
            {
                using (var fileStream = new FileStream(GetMapFilePath(), FileMode.Open, FileAccess.Read))
                {
                    // The binder restricts which types the map file may deserialize to, since
                    // BinaryFormatter would otherwise instantiate any type named in the file.
                    var formatter = new BinaryFormatter
                    {
                        Binder = new IconDeserializationBinder()
                    };
                    try
                    {
                        var mapObject = (Dictionary<string, string>)formatter.Deserialize(fileStream);
                        foreach (var entry in mapObject)
                        {
                            _iconMap.Add(entry.Key, entry.Value);
                        }
                    }
                    catch (Exception exception)
                    {
                        throw new DBAdapterRecordReadException("Invalid icon id map file format.", exception);
                    }
                }
            }

            /// <summary>
            /// Saves the icons.
            /// </summary>
            private void SaveIcons()
            {
                foreach (var catalogIcon in _icons)
                {
                    var iconId = catalogIcon.Id;
                    // Always present, because Add puts each icon into _iconMap and _icons
                    // together.
                    var fileName = _iconMap[iconId];
                    using (var filestream = new FileStream(Path.Combine(_baseFolder, fileName + ".ico"), FileMode.Create, FileAccess.Write))
                    {
                        catalogIcon.Icon.Save(filestream);
                    }
                }
            }

            /// <summary>
            /// Loads the icons.
            /// </summary>
            /// <exception cref="InvalidOperationException">
            /// The map file format or an icon file name is invalid.
            /// </exception>
            /// <exception cref="DBAdapterRecordReadException">
            /// An error occurred while reading an icon.
            /// </exception>
            private void LoadIcons()
            {
                // Without a map the ico file names themselves are taken as icon ids, the layout
                // shown in the catalogue record overview.
                if (File.Exists(GetMapFilePath()))
                {
                    LoadWithMapFile();
                }
                else
                {
                    LoadWithoutMapFile();
                }
            }

            /// <summary>
            /// Loads the icons using the icon map.
            /// </summary>
            /// <exception cref="InvalidOperationException">
            /// An icon file name is invalid.
            /// </exception>
            /// <exception cref="DBAdapterRecordReadException">
            /// An error occurred while reading an icon.
            /// </exception>
            /// <exception cref="DBAdapterRecordReadException">An error occurred while loading icons.</exception>
            private void LoadWithMapFile()
            {
                LoadIconMap();
                foreach (var pair in _iconMap)
                {
                    LoadIcon(pair.Value, pair.Key);
                }
            }

            /// <summary>
            /// Loads the icons of the device directory directly without map descriptor file.
            /// </summary>
            /// <exception cref="DBAdapterRecordReadException">
            /// An error occurred while loading an icon.
            /// </exception>
            private void LoadWithoutMapFile()
            {
                var serFiles = Directory.GetFiles(_baseFolder, "*.ico", SearchOption.TopDirectoryOnly);
                foreach (var filepath in serFiles)
                {
                    var iconId = Path.GetFileNameWithoutExtension(filepath);
                    // The id and the file name are the same here; the new GUID added afterwards
                    // only matters if this instance is saved again.
                    LoadIcon(iconId, iconId);
                    if (iconId != null)
                    {
                        _iconMap.Add(iconId, Guid.NewGuid().ToString("D"));
                    }
                }
            }

            /// <summary>
            /// Loads an icon at the directory with the given <paramref name="fileName"/>.
            /// Adds this icon to the sharedcatalogicon list.
            /// </summary>
            /// <param name="fileName">Name of the icon file to load.</param>
            /// <param name="iconId">The icon's ID.</param>
            /// <exception cref="InvalidOperationException">
            /// The icon file name is invalid.
            /// </exception>
            /// <exception cref="DBAdapterRecordReadException">
            /// An exception occurred while reading icon map.
            /// </exception>
            private void LoadIcon(string fileName, string iconId)
            {
                // Without a map the file name equals the id, e.g. "MyNewDtm.Default" gives
                // "MyNewDtm.Default.ico".
                var iconFile = Path.Combine(_baseFolder, fileName + ".ico");  // file name has to be absolute (full)      
                if (!File.Exists(iconFile))
                {
                    // Thrown outside the try, so a missing file surfaces as
                    // InvalidOperationException, not as a read exception.
                    throw new InvalidOperationException(DbAdapterResource.InvalidOperationExceptionInvalidIconFileNamesStoredInCatalogDirectory);
                }
                try
                {
                    var icon = LoadIconFromFile(iconFile);
                    var catalogIcon = new DTMCatalogIcon(_typeInfoId, iconId, icon);
                    _icons.Add(catalogIcon);
                }
                catch (Exception exception)
                {
                    throw new DBAdapterRecordReadException(DbAdapterResource.DbAdapterRecordReadExceptionErrorWhileLoadingIconFromCatalog, exception);
                }
            }
        }
    }
}
