/*
 * Marks the return of a logged property write and carries no value, because LoggingService stores
 * the written value on the begin entry.
 */
namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A property write returned.
	/// </summary>
	public class EndSetLogEntry : LogEntry
	{
		public EndSetLogEntry(uint entryId)
			: base(entryId)
		{
		}

		public EndSetLogEntry(LogEntry relatedEntry)
			: base(relatedEntry)
		{
		}

		public override LogEntryType EntryType
		{
			get { return LogEntryType.EndSetProperty; }
		}
	}
}
