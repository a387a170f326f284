/*
 * Stores interaction log entries in a database file by turning each entry into a call on a
 * LogEntryManager. Initialize must run before Save: it creates the manager and opens it on a
 * connection string built from the settings text. Save dispatches on the entry's type to the
 * matching typed save method. Dispose submits whatever is still pending, releases the manager and
 * leaves the sink without one.
 */
namespace SydaRio.FdtContainer.DbLogSinks
{
    using System.Globalization;

    using Cynorix.InteractionManagement.Logging;
    using Cynorix.InteractionManagement.Logging.Exceptions;
    using Cynorix.InteractionManagement.Logging.LogEntries;

    using SydaRio.FdtContainer.DbLogSinks.Database;

    /// <summary>
    /// Log sink that stores the interaction log in a database file. The sink settings are the
    /// path of that file; a missing file is created. Entries are written in batches and at the
    /// latest when the sink is disposed.
    /// </summary>
    public class DatabaseLogSink : ILogSink
    {
        /// <summary>
        /// Null until Initialize runs and again after Dispose, so Save is only valid in between.
        /// </summary>
        private LogEntryManager _logEntryManager;

        /// <summary>
        /// The whole settings string is used as the database file path, without trimming or
        /// validation.
        /// </summary>
        public void Initialize(string settings)
        {
            this._logEntryManager = new LogEntryManager();
            this._logEntryManager.OpenConnection(ConnectionStringOf(settings));
        }

        public void Save(LogEntry logEntry)
        {
            // Each cast relies on EntryType matching the runtime class. For example, an entry that
            // reports BeginMethod but is of another class fails with InvalidCastException.
            switch (logEntry.EntryType)
            {
                case LogEntryType.BeginMethod:
                    this._logEntryManager.SaveBeginMethodLogEntry((BeginMethodLogEntry)logEntry);
                    break;
                case LogEntryType.EndMethod:
                    this._logEntryManager.SaveEndMethodLogEntry((EndMethodLogEntry)logEntry);
                    break;
                case LogEntryType.BeginAsync:
                    this._logEntryManager.SaveBeginAsyncLogEntry((BeginAsyncLogEntry)logEntry);
                    break;
                case LogEntryType.EndAsync:
                    this._logEntryManager.SaveEndAsyncLogEntry((EndAsyncLogEntry)logEntry);
                    break;
                case LogEntryType.BeginGetProperty:
                    this._logEntryManager.SaveBeginPropertyGetLogEntry((BeginGetLogEntry)logEntry);
                    break;
                case LogEntryType.EndGetProperty:
                    this._logEntryManager.SaveEndPropertyGetLogEntry((EndGetLogEntry)logEntry);
                    break;
                case LogEntryType.BeginSetProperty:
                    this._logEntryManager.SaveBeginPropertySetLogEntry((BeginSetLogEntry)logEntry);
                    break;
                case LogEntryType.EndSetProperty:
                    this._logEntryManager.SaveEndPropertySetLogEntry((EndSetLogEntry)logEntry);
                    break;
                case LogEntryType.EventInvoked:
                    this._logEntryManager.SaveEventInvokedLogEntry((EventInvokedLogEntry)logEntry);
                    break;
                case LogEntryType.EventForwarded:
                    this._logEntryManager.SaveEventForwardedLogEntry((EventForwardedLogEntry)logEntry);
                    break;
                case LogEntryType.Exception:
                    this._logEntryManager.SaveExceptionLogEntry((ExceptionLogEntry)logEntry);
                    break;
                case LogEntryType.LoadDtm:
                    this._logEntryManager.SaveLoadDtmLogEntry((LoadDtmLogEntry)logEntry);
                    break;
                case LogEntryType.LoadDtmUi:
                    this._logEntryManager.SaveLoadDtmUiLogEntry((LoadDtmUiLogEntry)logEntry);
                    break;
                case LogEntryType.LoadDtmInformation:
                    this._logEntryManager.SaveLoadDtmInformationLogEntry((LoadDtmInformationLogEntry)logEntry);
                    break;
                case LogEntryType.LoadStaticFunction:
                    this._logEntryManager.SaveLoadStaticFunctionLogEntry((LoadStaticFunctionLogEntry)logEntry);
                    break;
                // Any EntryType value not listed here, including one added to the enum later, ends
                // in this exception instead of being dropped silently.
                default:
                    throw new LogEntryNotSupportedException(logEntry.GetType());
            }
        }

        public void Dispose()
        {
            if (this._logEntryManager != null)
            {
                // Submitting first writes the entries still queued below the batch size before the
                // manager is released.
                this._logEntryManager.SubmitChangesIntoDatabase();
                this._logEntryManager.Dispose();
                // Clearing the field makes a second Dispose do nothing.
                this._logEntryManager = null;
            }
        }

        /// <summary>
        /// The path is placed between single quotes so that a path with spaces stays one value. For
        /// example, C:\Logs\run 1.sdf gives Data Source='C:\Logs\run 1.sdf'. The method is internal
        /// so that LogEntryReader builds the identical string.
        /// </summary>
        internal static string ConnectionStringOf(string databaseFilePath)
        {
            return string.Format(CultureInfo.InvariantCulture, "Data Source='{0}'", databaseFilePath);
        }
    }
}
