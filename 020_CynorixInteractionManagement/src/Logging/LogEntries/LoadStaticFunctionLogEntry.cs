/*
 * Records the assembly and class of a loaded static function. LoggingService fills both through an
 * object initializer, which is why the parameterless constructor is there.
 */
namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A static function was loaded.
	/// </summary>
	public class LoadStaticFunctionLogEntry : LogEntry
	{
		public LoadStaticFunctionLogEntry()
		{
		}

		public LoadStaticFunctionLogEntry(uint entryId)
			: base(entryId)
		{
		}

		public override LogEntryType EntryType
		{
			get { return LogEntryType.LoadStaticFunction; }
		}

		public string AssemblyName { get; set; }

		public string ClassName { get; set; }
	}
}
