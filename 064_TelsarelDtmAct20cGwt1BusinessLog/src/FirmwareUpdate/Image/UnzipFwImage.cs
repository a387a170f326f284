using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Image
{
    /// <summary>
    /// Unpack firmware image.
    /// </summary>
    internal class UnzipFwImage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnzipFwImage" /> class.
        /// </summary>
        /// <param name="file">The unzip file.</param>
        internal UnzipFwImage(string file)
        {
            // Fixed folder on the root of the current drive, shared by every run; stale files from
            // earlier runs are listed again.
            var outPath = GetTempDirectory();

            try
            {
                UnTazFile(file, outPath);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // Rethrown as SystemException so the catch in LoadImage turns it into a false
                // result.
                throw new SystemException(e.Message);
            }

            SortUnpackFiles(outPath);
        }

        /// <summary>
        /// Gets the name of the XML file.
        /// </summary>
        /// <value>
        /// The name of the XML file.
        /// </value>
        internal string XmlFileName { get; private set; }

        /// <summary>
        /// Deletes this instance.
        /// </summary>
        internal void Delete()
        {
            try
            {
                Directory.Delete(GetTempDirectory(), true);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the size of the file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>String containing file size value</returns>
        internal string GetFileSize(string filename)
        {
            var fileSize = string.Empty;
            var path = GetTempDirectory();

            try
            {
                // Errors are logged and give an empty size.
                var file = new FileInfo(Path.Combine(path, filename));
                fileSize = Convert.ToString(file.Length, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return fileSize;
        }

        /// <summary>
        /// Gets the temporary directory.
        /// </summary>
        /// <returns>String containing temp path on this machine</returns>
        private static string GetTempDirectory()
        {
            try
            {
                return Directory.GetDirectoryRoot(Directory.GetCurrentDirectory()) + "\\temp\\Firmware_ACT20C";
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Sorts unpack files.
        /// </summary>
        /// <param name="path">The path.</param>
        private void SortUnpackFiles(string path)
        {
            List<string> files;

            try
            {
                files = new List<string>(Directory.GetFiles(path));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
            
            foreach (var file in files)
            {
                // Any path containing ".xml" counts as the description; if there are several, the
                // last one wins.
                if (file.Contains(".xml"))
                {
                    XmlFileName = file;
                }
                else
                {
                    FwFileInfos.Instance.ImageFileNames.Add(file);
                }
            }
        }

        /// <summary>
        /// Un tar file.
        /// </summary>
        /// <param name="inFile">In path to file.</param>
        /// <param name="outPath">Ouput directory.</param>
        private static void UnTazFile(string inFile, string outPath)
        {
            try
            {
                // The whole archive is scanned before extracting, so a bad entry stops extraction
                // before anything is written.
                CheckEntryNames(inFile, outPath);

                var fs = new FileStream(inFile, FileMode.Open, FileAccess.Read);
                var archive = TarArchive.CreateInputTarArchive(new GZipInputStream(fs));
                archive.ExtractContents(outPath);

                archive.Close();
                // Not closed if ExtractContents throws.
                fs.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Checks that every entry of the archive is extracted below the output directory.
        /// </summary>
        /// <param name="inFile">In path to file.</param>
        /// <param name="outPath">Ouput directory.</param>
        private static void CheckEntryNames(string inFile, string outPath)
        {
            var separator = Path.DirectorySeparatorChar;
            // The trailing separator stops a sibling folder such as "Firmware_ACT20C2" from
            // passing the prefix test.
            var basePath = Path.GetFullPath(outPath).TrimEnd(separator) + separator;

            using (var fs = new FileStream(inFile, FileMode.Open, FileAccess.Read))
            using (var tarIn = new TarInputStream(new GZipInputStream(fs)))
            {
                TarEntry entry;
                while ((entry = tarIn.GetNextEntry()) != null)
                {
                    var name = entry.Name.Replace('/', separator);
                    if (Path.IsPathRooted(name))
                    {
                        // Rooted names are made relative so they resolve below the output folder.
                        name = name.Substring(Path.GetPathRoot(name).Length);
                    }

                    // GetFullPath resolves ".." segments, so the prefix test checks the real
                    // destination.
                    var target = Path.GetFullPath(Path.Combine(basePath, name));
                    // Comparison ignores case to match Windows path handling.
                    if (!(target.TrimEnd(separator) + separator).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new InvalidDataException("Archive entry outside the extraction folder: " + entry.Name);
                    }
                }
            }
        }
    }
}
