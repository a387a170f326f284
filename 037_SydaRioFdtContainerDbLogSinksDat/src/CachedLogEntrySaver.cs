namespace SydaRio.FdtContainer.DbLogSinks.Database
{
    using System.Data.Linq;
    using System.Data.SqlServerCe;
    using System.Threading;

    using Cynorix.InteractionManagement.Logging.Exceptions;

    /// <summary>
    /// Queues inserted records and writes them with one SubmitChanges, either when
    /// <see cref="CacheSize"/> records are queued or when SubmitChanges is called.
    /// </summary>
    internal class CachedLogEntrySaver : ILogEntrySaver
    {
        private const int CacheSize = 100;

        private const int SubmitRetryTimes = 3;

        private const int SubmitRetryDelay = 100;

        private readonly LoggingDataContext _loggingDataContext;

        private int _queued;

        public CachedLogEntrySaver(LoggingDataContext loggingDataContext)
        {
            this._loggingDataContext = loggingDataContext;
        }

        public void Insert(LogEntryData logEntryData)
        {
            this._loggingDataContext.LogEntryDatas.InsertOnSubmit(logEntryData);
            if (++this._queued >= CacheSize)
            {
                this.SubmitChanges();
            }
        }

        /// <summary>
        /// A locked database file is retried a few times; wrong data or a conflict is reported at
        /// once.
        /// </summary>
        public void SubmitChanges()
        {
            for (int retryTimes = 0; ; retryTimes++)
            {
                try
                {
                    this._loggingDataContext.SubmitChanges();
                    this._queued = 0;
                    return;
                }
                catch (SqlCeException e)
                {
                    if (retryTimes >= SubmitRetryTimes)
                    {
                        throw new LogEntrySaveException("Submit log entries into DB failed.", e);
                    }
                }
                catch (System.InvalidOperationException e)
                {
                    throw new LogEntrySaveException("Submit log entries into DB failed because of wrong data.", e);
                }
                catch (ChangeConflictException e)
                {
                    throw new LogEntrySaveException("Submit log entries into DB conflicted.", e);
                }

                Thread.Sleep(SubmitRetryDelay);
            }
        }
    }
}
