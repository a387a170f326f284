/*
 * Records the assembly and class of a loaded DTM. LoggingService.LogLoadDtm creates it through the
 * parameterless constructor and an initializer.
 */
namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A DTM was loaded.
	/// </summary>
	public class LoadDtmLogEntry : LogEntry
	{
		public LoadDtmLogEntry()
		{
		}

		public LoadDtmLogEntry(uint entryId)
			: base(entryId)
		{
		}

		public override LogEntryType EntryType
		{
			get { return LogEntryType.LoadDtm; }
		}

		public string AssemblyName { get; set; }

		public string ClassName { get; set; }
	}
}
