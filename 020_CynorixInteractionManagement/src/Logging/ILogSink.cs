using System;
using Cynorix.InteractionManagement.Logging.LogEntries;

namespace Cynorix.InteractionManagement.Logging
{
	/// <summary>
	/// Stores log entries. Sinks are named in the configuration's LogSinks and created by the
	/// <see cref="LoggingService"/>; Initialize gets the sink's settings text and throws
	/// LogSinkInitializeException when the sink cannot work, Save throws LogEntrySaveException or
	/// LogEntryNotSupportedException.
	/// </summary>
	public interface ILogSink : IDisposable
	{
		void Initialize(string settings);

		void Save(LogEntry logEntry);
	}
}
