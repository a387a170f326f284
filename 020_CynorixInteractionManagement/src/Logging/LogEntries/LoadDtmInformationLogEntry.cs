/*
 * Records the assembly and class of a loaded DTM information builder. LoggingService fills both
 * through an object initializer, which is why the parameterless constructor is there.
 */
namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A DTM information builder was loaded.
	/// </summary>
	public class LoadDtmInformationLogEntry : LogEntry
	{
		public LoadDtmInformationLogEntry()
		{
		}

		public LoadDtmInformationLogEntry(uint entryId)
			: base(entryId)
		{
		}

		public override LogEntryType EntryType
		{
			get { return LogEntryType.LoadDtmInformation; }
		}

		public string AssemblyName { get; set; }

		public string ClassName { get; set; }
	}
}
