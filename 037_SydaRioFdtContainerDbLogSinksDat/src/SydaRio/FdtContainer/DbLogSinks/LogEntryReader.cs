namespace SydaRio.FdtContainer.DbLogSinks
{
    using System.Collections.ObjectModel;

    using Cynorix.InteractionManagement.Logging.LogEntries;

    using SydaRio.FdtContainer.DbLogSinks.Database;

    /// <summary>
    /// Reads back every log entry a <see cref="DatabaseLogSink"/> stored in a database file.
    /// </summary>
    public class LogEntryReader : ILogEntryReader
    {
        public ReadOnlyCollection<LogEntry> Read(string databaseFilePath)
        {
            using (var logEntryManager = new LogEntryManager())
            {
                logEntryManager.OpenConnection(DatabaseLogSink.ConnectionStringOf(databaseFilePath));
                return logEntryManager.RetrieveLogEntries().AsReadOnly();
            }
        }
    }
}
