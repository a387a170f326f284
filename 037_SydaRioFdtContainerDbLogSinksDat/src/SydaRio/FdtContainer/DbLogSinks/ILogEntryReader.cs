namespace SydaRio.FdtContainer.DbLogSinks
{
    using System.Collections.ObjectModel;

    using Cynorix.InteractionManagement.Logging.LogEntries;

    /// <summary>
    /// Implements methods to retrieve log entries.
    /// </summary>
    public interface ILogEntryReader
    {
        /// <summary>
        /// Retrieves the log entries from the database given by <paramref name="databaseFilePath"/>.
        /// </summary>
        /// <param name="databaseFilePath">
        /// The valid, rooted path to the database.
        /// </param>
        /// <returns>
        /// The retrived log entries.
        /// </returns>
        ReadOnlyCollection<LogEntry> Read(string databaseFilePath);
    }
}
