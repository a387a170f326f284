namespace lorveZa.Archive
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;

    using lorveZa.Model.Device;

    /// <summary>
    /// Archive Service
    /// </summary>
    public class ArchiveService : IArchiveService
    {
        /// <summary>
        /// The package folder.
        /// </summary>
        private const string PackageFolder = "PackageFiles";

        /// <summary>
        /// The additional files folder.
        /// </summary>
        private const string AdditionalFilesFolder = "AdditionalFiles";

        /// <summary>
        /// Archive the device package.
        /// </summary>
        /// <param name="archiveTargetFile">
        /// The archive file path.
        /// </param>
        /// <param name="mainPackageFolder">
        /// The main package files folder.
        /// </param>
        /// <param name="additionalFiles">
        /// The additional archive files folder.
        /// </param>
        /// <param name="setupExecutablePath">
        /// The full path of package install executable file.
        /// </param>
        /// <returns>
        /// The <see cref="ArchiveInfo"/> archive information object.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The common check exception.
        /// </exception>
        public ArchiveInfo ArchiveDevicePackage(
            string archiveTargetFile,
            string mainPackageFolder,
            List<FileInfo> additionalFiles,
            string setupExecutablePath = null)
        {
            CheckArgumentsForArchiveDevicePackage(archiveTargetFile, mainPackageFolder);
            var archiveInfo = new ArchiveInfo { Files = new List<string>(), AdditionalFiles = new List<string>() };

            // Everything up to and including the last separator is treated as the folder. A path
            // with no separator gives an empty subFolder, and Directory.CreateDirectory then
            // throws on the empty string.
            var lastIndex = archiveTargetFile.LastIndexOf(Path.DirectorySeparatorChar) + 1;
            var subFolder = archiveTargetFile.Substring(0, lastIndex);

            if (!Directory.Exists(subFolder))
            {
                Directory.CreateDirectory(subFolder);
            }

            // ZipArchiveMode.Create with ZipFile.Open creates a new file and throws if
            // archiveTargetFile already exists.
            using (var zipArchive = ZipFile.Open(archiveTargetFile, ZipArchiveMode.Create))
            {
                CreateEntryforMainPackage(mainPackageFolder, setupExecutablePath, archiveInfo, zipArchive);

                // A null list means the package has main files only; AdditionalFiles is then
                // returned empty rather than null.
                if (additionalFiles == null)
                {
                    // Returning from inside the using block still disposes the archive, which
                    // writes the zip directory for the main package entries.
                    return archiveInfo;
                }

                CreateEntryforAdditionalFiles(additionalFiles, zipArchive, archiveInfo);
            }

            return archiveInfo;
        }

        /// <summary>
        /// Extract the device package.
        /// </summary>
        /// <param name="devicePackagePath">
        /// The device package file path.
        /// </param>
        /// <param name="targetRootFolder">
        /// The target folder to extract the package.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The common check exception.
        /// </exception>
        public void ExtractDevicePackage(string devicePackagePath, string targetRootFolder)
        {
            CheckArgumentsForExtractDevicePackage(devicePackagePath, targetRootFolder);
            var rootFullPath = Path.GetFullPath(targetRootFolder);
            // Path.GetFullPath keeps a trailing separator only if the input had one. Appending it
            // here gives the prefix test below a single form to compare against.
            if (!rootFullPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                rootFullPath += Path.DirectorySeparatorChar;
            }

            using (var zip = ZipFile.OpenRead(devicePackagePath))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    // Resolving the joined path removes any ".." segments in the entry name, so
                    // the prefix check below compares real locations. The trailing separator added
                    // to rootFullPath stops a sibling such as "C:\out2\x" from matching a root of
                    // "C:\out".
                    var targetFilePath = Path.GetFullPath(Path.Combine(targetRootFolder, entry.FullName));
                    // An entry that resolves outside the target folder stops the whole extraction
                    // with an IOException. Entries handled before it stay on disk.
                    if (!targetFilePath.StartsWith(rootFullPath, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new IOException(
                            string.Format("The archive entry '{0}' is outside of the target extract folder", entry.FullName));
                    }

                    var subDirectory = Path.GetDirectoryName(targetFilePath);
                    // GetDirectoryName returns null only for a root path; such an entry has no
                    // file to write and is skipped.
                    if (subDirectory == null)
                    {
                        continue;
                    }

                    if (!Directory.Exists(subDirectory))
                    {
                        Directory.CreateDirectory(subDirectory);
                    }

                    // A folder entry (its name ends in a separator) has no file to write; its
                    // folder is made above.
                    if (entry.Name.Length == 0)
                    {
                        continue;
                    }

                    // ExtractToFile without the overwrite flag throws if the file already exists,
                    // so extracting twice into the same folder fails on the first existing file.
                    entry.ExtractToFile(
                    targetFilePath);
                }
            }
        }


        /// <summary>
        /// The check method for archive device package method
        /// </summary>
        /// <param name="archiveTargetFile">
        /// Thr target archive file path
        /// </param>
        /// <param name="mainPackageFolder">
        /// The main package files
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The exception need to check
        /// </exception>
        private static void CheckArgumentsForArchiveDevicePackage(string archiveTargetFile, string mainPackageFolder)
        {
            if (string.IsNullOrEmpty(archiveTargetFile))
            {
                throw new ArgumentNullException("archiveTargetFile", "The target archive file path should not be null");
            }

            if (string.IsNullOrEmpty(mainPackageFolder))
            {
                throw new ArgumentNullException("mainPackageFolder", "The target folder of main package should not be null");
            }

            // The folder must exist before the zip file is opened, so a bad source does not leave
            // an empty archive behind.
            if (!Directory.Exists(mainPackageFolder))
            {
                throw new ArgumentException(
                   "The target folder of main package does not exists",
                   "mainPackageFolder");
            }
        }

        /// <summary>
        /// The check method for extract device package method
        /// </summary>
        /// <param name="devicePackagePath">
        /// Thr device package file path
        /// </param>
        /// <param name="targetRootFolder">
        /// The target folder to extract the package.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If there is any check need
        /// </exception>
        private static void CheckArgumentsForExtractDevicePackage(string devicePackagePath, string targetRootFolder)
        {
            if (string.IsNullOrEmpty(devicePackagePath))
            {
                throw new ArgumentNullException(
                    "devicePackagePath",
                    "The path of archived file which to be extract should not be null");
            }

            if (string.IsNullOrEmpty(targetRootFolder))
            {
                throw new ArgumentNullException(
                    "targetRootFolder",
                    "The path of target extract folder should not be null");
            }

            // This repeats the devicePackagePath test above, so it never throws; the target
            // folder's existence is not checked here, and missing folders are created during
            // extraction.
            if (string.IsNullOrEmpty(devicePackagePath))
            {
                throw new ArgumentException(
                    "The path of target extract folder does not exists",
                    "targetRootFolder");
            }
        }

        /// <summary>
        /// Create additional file's zip archive entry
        /// </summary>
        /// <param name="additionalFiles">
        /// The additional files collection
        /// </param>
        /// <param name="zipArchive">
        /// The target zip archive object.
        /// </param>
        /// <param name="archiveInfo">
        /// The archive info object.
        /// </param>
        private static void CreateEntryforAdditionalFiles(IEnumerable<FileInfo> additionalFiles, ZipArchive zipArchive, ArchiveInfo archiveInfo)
        {
            foreach (var file in additionalFiles)
            {
                var sourceFileName = file.FullName;
                // Only the file name is kept, so two additional files with the same name from
                // different folders produce duplicate entries under AdditionalFiles.
                var entryName = Path.Combine(AdditionalFilesFolder, file.Name);
                zipArchive.CreateEntryFromFile(sourceFileName, entryName);
                archiveInfo.AdditionalFiles.Add(entryName);
            }
        }

        /// <summary>
        /// Create Main Package's zip archive entry
        /// </summary>
        /// <param name="setupExecutablePath">
        /// The setup executable path.
        /// </param>
        /// <param name="archiveInfo">
        /// The archive info.
        /// </param>
        /// <param name="zipArchive">
        /// The zip archive object.
        /// </param>
        /// <param name="mainPackageFolder">
        /// The main package folder.
        /// </param>
        private static void CreateEntryforMainPackage(string mainPackageFolder, string setupExecutablePath, 
            ArchiveInfo archiveInfo, ZipArchive zipArchive)
        {
            foreach (string relativeFile in BrowseAllFiles(mainPackageFolder))
            {
                string sourceFileName = Path.Combine(mainPackageFolder, relativeFile);
                // Entry names use the platform's separator, for example "PackageFiles\bin\a.dll" on
                // Windows. Extraction joins them with Path.Combine.
                string entryName = Path.Combine(PackageFolder, relativeFile);

                // The match is an exact, case-sensitive string comparison with the recombined
                // path. The setup path must be written with the same folder spelling and
                // separators as mainPackageFolder, or SetupExecutable stays unset.
                if (!string.IsNullOrEmpty(setupExecutablePath) && sourceFileName == setupExecutablePath)
                {
                    archiveInfo.SetupExecutable = entryName;
                }

                archiveInfo.Files.Add(entryName);
                zipArchive.CreateEntryFromFile(sourceFileName, entryName);
            }
        }

        /// <summary>
        /// Browse all files under a folder
        /// </summary>
        /// <param name="directory">
        /// The target folder
        /// </param>
        /// <returns>
        /// The files under the folder
        /// </returns>
        private static IEnumerable<string> BrowseAllFiles(string directory)
        {
            return Directory.GetFiles(directory, "*", SearchOption.AllDirectories)
                .Select(file => file.Replace(directory + Path.DirectorySeparatorChar, string.Empty)).ToList();
        }
    }
}
