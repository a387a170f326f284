using Cynorix.InteractionManagement.Logging.LogEntries;

namespace Cynorix.InteractionManagement.Logging.Loggers
{
	/// <summary>
	/// Logs the steps of one asynchronous call under one async entry id.
	/// </summary>
	internal interface IAsyncMethodLogger
	{
		IMethodEnder BeginMethod(AsyncLogEntryType entryType, string methodName, params object[] parameters);
	}
}
