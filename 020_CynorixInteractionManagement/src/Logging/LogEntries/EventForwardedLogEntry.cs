using System.Collections.ObjectModel;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// An event raised by a wrapped object reached its handlers.
	/// </summary>
	public class EventForwardedLogEntry : LogEntry
	{
		public EventForwardedLogEntry(uint entryId)
			: base(entryId)
		{
		}

		public EventForwardedLogEntry(LogEntry relatedEntry)
			: base(relatedEntry)
		{
		}

		public override LogEntryType EntryType
		{
			get { return LogEntryType.EventForwarded; }
		}

		private ReadOnlyCollection<string> _eventHandlers;

		/// <summary>The handler methods an event reached.</summary>
		public ReadOnlyCollection<string> EventHandlers
		{
			get { return _eventHandlers; }
		}

		public void SetEventHandlers(ReadOnlyCollection<string> eventHandlers)
		{
			_eventHandlers = eventHandlers;
		}
	}
}
