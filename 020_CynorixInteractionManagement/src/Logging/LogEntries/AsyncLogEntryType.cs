namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// The step of an asynchronous call a log entry records.
	/// </summary>
	public enum AsyncLogEntryType : sbyte
	{
		Begin,
		End,
		Cancel,
		Callback,
		Progress,
		Abort,
		Subscribe
	}
}
