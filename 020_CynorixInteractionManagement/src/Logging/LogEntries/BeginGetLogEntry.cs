/*
 * Log entry recording the start of a property read; its EntryType is fixed to BeginGetProperty and
 * PropertyName names the property.
 */
namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A property read begins.
	/// </summary>
	public class BeginGetLogEntry : LogEntry
	{
		public BeginGetLogEntry()
		{
		}

		public BeginGetLogEntry(uint entryId)
			: base(entryId)
		{
		}

		public override LogEntryType EntryType
		{
			get { return LogEntryType.BeginGetProperty; }
		}

		public string PropertyName { get; set; }
	}
}
