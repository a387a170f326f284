using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A property read returned the value in Parameter.
	/// </summary>
	public class EndGetLogEntry : LogEntry
	{
		public EndGetLogEntry(uint entryId)
			: base(entryId)
		{
		}

		public EndGetLogEntry(LogEntry relatedEntry)
			: base(relatedEntry)
		{
		}

		public override LogEntryType EntryType
		{
			get { return LogEntryType.EndGetProperty; }
		}

		public IParameterInfo Parameter { get; set; }
	}
}
