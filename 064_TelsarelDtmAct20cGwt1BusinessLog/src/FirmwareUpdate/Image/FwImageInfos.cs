namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Image
{
    /// <summary>
    /// Information about firmware image.
    /// </summary>
    internal class FwImageInfos
    {
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        internal string Description { get; set; }

        /// <summary>
        /// Gets or sets the size of the file.
        /// </summary>
        /// <value>
        /// The size of the file.
        /// </value>
        internal string FileSize { get; set; }

        /// <summary>
        /// Gets or sets the type of the file.
        /// </summary>
        /// <value>
        /// The type of the file.
        /// </value>
        internal string FileType { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        internal string Name { get; set; }

        /// <summary>
        /// Gets or sets the required hw version.
        /// </summary>
        /// <value>
        /// The required hw version.
        /// </value>
        internal string RequiredHwVersion { get; set; }

        /// <summary>
        /// Gets or sets the target.
        /// </summary>
        /// <value>
        /// The target.
        /// </value>
        internal string Target { get; set; }

        /// <summary>
        /// Gets or sets the use for update.
        /// </summary>
        /// <value>
        /// The use for update.
        /// </value>
        internal string UseForUpdate { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        internal string Version { get; set; }
    }
}
