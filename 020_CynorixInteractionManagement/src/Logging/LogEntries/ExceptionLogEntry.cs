using System;
using System.Reflection;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A log entry element which is used to store information regarding an exception which occured while forwading an event.
	/// </summary>
	public class ExceptionLogEntry : LogEntry
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExceptionLogEntry"/> class.
		/// </summary>
		/// <param name="entryId">The entry id.</param>
		public ExceptionLogEntry(uint entryId)
			:base(entryId)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExceptionLogEntry"/> class.
		/// </summary>
		/// <param name="relatedEntry">The related entry.</param>
		public ExceptionLogEntry(LogEntry relatedEntry)
			: base(relatedEntry)
		{
		}

		/// <summary>
		/// Gets the type of the log entry.
		/// </summary>
		/// <value>The type of the log entry.</value>
		public override LogEntryType EntryType
		{
			// Fixed per subclass so exception entries can be told apart from event entries without
			// a type check.
			get { return LogEntryType.Exception; }
		}

		/// <summary>
		/// Gets or sets the exception.
		/// </summary>
		/// <value>The exception.</value>
		public Exception Exception { get; set; }

		/// <summary>
		/// Gets or sets the invoked method.
		/// </summary>
		/// <value>The invoked method.</value>
		public MethodInfo InvokedMethod { get; set; }
	}
}
