/*
 * Log entry for the return of an asynchronous call step, with EntryType fixed to EndAsync, the
 * step kind in AsyncEntryType and the returned value in ReturnValue.
 */
using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A step of an asynchronous call returned.
	/// </summary>
	public class EndAsyncLogEntry : LogEntry
	{
		public EndAsyncLogEntry(uint entryId)
			: base(entryId)
		{
		}

		public EndAsyncLogEntry(LogEntry relatedEntry)
			: base(relatedEntry)
		{
		}

		public override LogEntryType EntryType
		{
			get { return LogEntryType.EndAsync; }
		}

		public AsyncLogEntryType AsyncEntryType { get; set; }

		public IParameterInfo ReturnValue { get; set; }
	}
}
