using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A property write begins with the value in Parameter.
	/// </summary>
	public class BeginSetLogEntry : LogEntry
	{
		public BeginSetLogEntry()
		{
		}

		public BeginSetLogEntry(uint entryId)
			: base(entryId)
		{
		}

		public override LogEntryType EntryType
		{
			get { return LogEntryType.BeginSetProperty; }
		}

		public string PropertyName { get; set; }

		public IParameterInfo Parameter { get; set; }
	}
}
