namespace SydaRio.FdtContainer.DbLogSinks.Database
{
    using System.Data.Linq;
    using System.Data.SqlServerCe;
    using System.Threading;

    using Cynorix.InteractionManagement.Logging.Exceptions;

    /// <summary>
    /// Class that saves log entries into the database.
    /// </summary>
    internal class SimpleLogEntrySaver : ILogEntrySaver
    {
        /// <summary>
        /// The number of times the saver should retry to save a log entry.
        /// </summary>
        private const int SubmitRetryTimes = 3;

        /// <summary>
        /// The delay in milliseconds between two save attempts.
        /// </summary>
        private const int SubmitRetryDelay = 100;

        /// <summary>
        /// The data context of the database.
        /// </summary>
        private readonly LoggingDataContext _loggingDataContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleLogEntrySaver"/> class.
        /// </summary>
        /// <param name="loggingDataContext">
        /// THe data context of the database.
        /// </param>
        public SimpleLogEntrySaver(LoggingDataContext loggingDataContext)
        {
            this._loggingDataContext = loggingDataContext;
        }

        /// <summary>
        /// Inserts the <paramref name="logEntryData"/> into the database.
        /// </summary>
        /// <param name="logEntryData">
        /// The log entry data object that represents a log entry.
        /// </param>
        public void Insert(LogEntryData logEntryData)
        {
            // The entry is queued on the context and submitted right away, which is why
            // SubmitChanges below does nothing.
            _loggingDataContext.LogEntryDatas.InsertOnSubmit(logEntryData);

            bool submitRetry = true;
            int retryTimes = 0;
            while (submitRetry)
            {
                try
                {
                    // Only SqlCeException is retried. Data errors and change conflicts fail at
                    // once as LogEntrySaveException.
                    this._loggingDataContext.SubmitChanges();
                    submitRetry = false;
                }
                catch (SqlCeException)
                {
                    // Possible exceptions to be retried
                }
                catch (System.InvalidOperationException e)
                {
                    // InvalidOperationException: BinaryData(2) has a foreign key to the null entity.
                    throw new LogEntrySaveException("Submit log entries into DB failed because of wrong data.", e);
                }
                catch (ChangeConflictException e)
                {
                    // ChangeConflictException: Row not found or changed.
                    throw new LogEntrySaveException("Submit log entries into DB conflicted.", e);
                }

                if (submitRetry)
                {
                    // The loop makes the first attempt plus up to SubmitRetryTimes retries. With
                    // the value 3, the fourth failed attempt ends the loop, and Insert returns
                    // without an error.
                    if (++retryTimes > SubmitRetryTimes)
                    {
                        break;
                    }
                }

                // This runs after every pass that does not break, including the successful one, so
                // each Insert takes at least SubmitRetryDelay milliseconds.
                Thread.Sleep(SubmitRetryDelay);
            }
        }

        /// <summary>
        /// Submit the changes of the data context into the database.
        /// </summary>
        public void SubmitChanges()
        {
            // Changes are submited after each insert (see Insert).
        }
    }
}
