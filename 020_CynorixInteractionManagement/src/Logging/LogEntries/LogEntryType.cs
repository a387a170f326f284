namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// The kind of a log entry; stored as its number by log sinks.
	/// </summary>
	public enum LogEntryType
	{
		BeginMethod,
		EndMethod,
		BeginGetProperty,
		EndGetProperty,
		BeginSetProperty,
		EndSetProperty,
		Exception,
		BeginAsync,
		EndAsync,
		LoadDtm,
		LoadDtmInformation,
		LoadDtmUi,
		LoadStaticFunction,
		EventInvoked,
		EventForwarded
	}
}
