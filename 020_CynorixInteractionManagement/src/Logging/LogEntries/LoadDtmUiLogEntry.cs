namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A DTM user interface function was loaded.
	/// </summary>
	public class LoadDtmUiLogEntry : LogEntry
	{
		public LoadDtmUiLogEntry()
		{
		}

		public LoadDtmUiLogEntry(uint entryId)
			: base(entryId)
		{
		}

		public override LogEntryType EntryType
		{
			get { return LogEntryType.LoadDtmUi; }
		}

		public string AssemblyName { get; set; }

		public string ClassName { get; set; }
	}
}
