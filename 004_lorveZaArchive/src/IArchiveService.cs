namespace lorveZa.Archive
{
    using System.Collections.Generic;
    using System.IO;

    using lorveZa.Model.Device;

    /// <summary>
    /// IArchive service interface
    /// </summary>
    public interface IArchiveService
    {
        /// <summary>
        /// Archive the device package
        /// </summary>
        /// <param name="archiveTargetFile">
        /// The archive file path.
        /// </param>
        /// <param name="mainPackageFolder">
        /// The main package files folder.
        /// </param>
        /// <param name="additionalFiles">
        /// The additional files folder.
        /// </param>
        /// <param name="setupExecutablePath">
        /// The full path of package install executable file.
        /// </param>
        /// <returns>
        /// The <see cref="ArchiveInfo"/> object.
        /// </returns>
        ArchiveInfo ArchiveDevicePackage(
            string archiveTargetFile,
            string mainPackageFolder,
            List<FileInfo> additionalFiles,
            string setupExecutablePath = null);
        
        /// <summary>
        /// Extract the device package under a folder.
        /// </summary>
        /// <param name="devicePackagePath">
        /// The device package archive file.
        /// </param>
        /// <param name="targetRootFolder">
        /// The target folder to extract the device package.
        /// </param>
        void ExtractDevicePackage(string devicePackagePath, string targetRootFolder);
    }
}
