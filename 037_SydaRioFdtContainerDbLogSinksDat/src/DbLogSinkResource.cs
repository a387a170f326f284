/*
 * Supplies the log sink's localized message text from an embedded resource table through one
 * static ResourceManager.
 */
namespace SydaRio.FdtContainer.DbLogSinks.Database
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The sink's messages, read from DbLogSinkResource.resx.
    /// </summary>
    internal static class DbLogSinkResource
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("SydaRio.FdtContainer.DbLogSinks.Database.DbLogSinkResource", typeof(DbLogSinkResource).Assembly);

        /// <summary>
        /// Null by default, so lookups use the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        internal static string OpenDatabaseExceptionOpeningAssociatedDatabaseFailed
        {
            // Looked up anew on every read.
            get { return ResourceManager.GetString("OpenDatabaseExceptionOpeningAssociatedDatabaseFailed", Culture); }
        }
    }
}
