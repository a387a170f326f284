using System.Collections.ObjectModel;
using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A log entry element which is used to store information regarding a forwarded managed event.
	/// </summary>
	public class EventInvokedLogEntry : LogEntry
	{
		/// <summary>
		/// Stays null until SetParameters is called, so readers of Parameters must allow for a null
		/// collection.
		/// </summary>
		private ReadOnlyCollection<IParameterInfo> _parameters;

		/// <summary>
		/// Initializes a new instance of the <see cref="EventInvokedLogEntry"/> class.
		/// </summary>
		public EventInvokedLogEntry()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EventInvokedLogEntry"/> class.
		/// </summary>
		/// <param name="entryId">The entry id.</param>
		public EventInvokedLogEntry(uint entryId)
			: base(entryId)
		{
		}

		/// <summary>
		/// Gets the type of the log entry.
		/// </summary>
		/// <value>The type of the log entry.</value>
		public override LogEntryType EntryType
		{
			// Fixed per subclass; consumers distinguish entry kinds by this value rather than by
			// runtime type.
			get { return LogEntryType.EventInvoked; }
		}
		
		/// <summary>
		/// Gets the parameters passed by invoking the event.
		/// </summary>
		/// <value>The parameters.</value>
		public ReadOnlyCollection<IParameterInfo> Parameters
		{
			get { return _parameters; }
		}

		/// <summary>
		/// Gets or sets the name of the event.
		/// </summary>
		/// <value>The name of the event.</value>
		public string EventName { get; set; }

		/// <summary>
		/// Sets the parameters.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		public void SetParameters(ReadOnlyCollection<IParameterInfo> parameters)
		{
			// The collection is stored by reference; it is read-only to callers but not copied
			// here.
			_parameters = parameters;
		}
	}
}
