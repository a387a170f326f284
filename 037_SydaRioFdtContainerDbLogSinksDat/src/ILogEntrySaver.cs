/*
 * Declares a contract for inserting log entry data and submitting changes.
 */
namespace SydaRio.FdtContainer.DbLogSinks.Database
{
    interface ILogEntrySaver
    {
        void Insert(LogEntryData logEntryData);
        void SubmitChanges();
    }
}
