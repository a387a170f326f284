using System;
using System.Diagnostics;
using System.Threading;
using Cynorix.InteractionManagement.Configuration;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A log entry element which is used to store information.
	/// </summary>
	public abstract class LogEntry : IEquatable<LogEntry>
	{
		/// <summary>
		/// The syncronus root.
		/// </summary>
		protected static readonly object SyncRoot = new object();
		/// <summary>
		/// Shared by every LogEntry subclass, so ids are unique across all entry kinds within one
		/// AppDomain only; equality therefore also compares process and AppDomain.
		/// </summary>
		private static uint _entryId;

		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntry"/> class.
		/// 
		/// Creates a new log entry element with a new unique entry id.
		/// </summary>
		protected internal LogEntry()
		{
			// The lock keeps the increment and the read paired, so two threads never get the same
			// id.
			lock (SyncRoot)
			{
				// Unchecked uint arithmetic: after 4294967295 entries the counter wraps to 0 and
				// ids repeat.
				_entryId++;
				EntryId = _entryId;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntry"/> class.
		/// 
		/// Creates a new log entry element with the given entry id.
		/// </summary>
		/// <param name="entryId">The entry id.</param>
		protected internal LogEntry(uint entryId)
		{
			// The caller is responsible for uniqueness; no counter is advanced here.
			EntryId = entryId;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntry"/> class.
		/// 
		/// Creates a new log entry element as relation to an existing entry.
		/// </summary>
		/// <param name="relatedEntry">The related entry.</param>
		protected internal LogEntry(LogEntry relatedEntry)
		{
			if (relatedEntry == null)
			{
				throw new ArgumentNullException("relatedEntry");
			}

			// Sharing the id and interactor id ties the new entry to the one it relates to, e.g.
			// an exception raised while forwarding that event.
			EntryId = relatedEntry.EntryId;
			InteractorId = relatedEntry.InteractorId;
		}

		/// <summary>
		/// Gets the unique entry id of this log entry element.
		/// </summary>
		public uint EntryId { get; private set; }
		
		/// <summary>
		/// Gets or sets the time this log entry element was occured.
		/// </summary>
		/// <value>The timestamp.</value>
		public DateTime? Timestamp { get; set; }

		/// <summary>
		/// Gets or sets the process id in which current log entry element was planted.
		/// </summary>
		/// <value>The process id.</value>
		public int? ProcessId { get; set; }
        
		/// <summary>
		/// Gets or sets the application domain Id.
		/// </summary>
        /// <value>The Application Domain Id.</value>
		public int? ApplicationDomainId { get; set; }
        
		/// <summary>
		/// Gets or sets the thread id in which current log entry element was planted.
		/// </summary>
		/// <value>The thread id.</value>
		public int? ThreadId { get; set; }

		/// <summary>
		/// Gets or sets the name of the thread in which current log entry was planted.
		/// </summary>
		/// <value>The name of the thread.</value>
		public string ThreadName { get; set; }

		/// <summary>
		/// Gets or sets the id of the represented interactor object.
		/// </summary>
		/// <value>The interactor id.</value>
		public uint InteractorId { get; set; }

		/// <summary>
		/// Gets or sets the id of the root interactor.
		/// </summary>
		/// <value>The root interactor id.</value>
		public uint RootInteractorId { get; set; }

		/// <summary>
		/// Gets or sets the type of the interactor.
		/// </summary>
		/// <value>The type of the interactor.</value>
		public Type InteractorType { get; set; }

		/// <summary>
		/// Gets or sets the level for this log entry.
		/// </summary>
		/// <value>The log level.</value>
		public LogLevel Level { get; set; }
        
        /// <summary>
        /// Gets the type of the log entry.
        /// </summary>
        /// <value>The type of the log entry.</value>
        public abstract LogEntryType EntryType { get; }

		/// <summary>
		/// Initializes the context for current log entry element.
		/// </summary>
		public void InitializeContext()
		{
			// Local time, not UTC, so entries taken across a daylight-saving change may sort out
			// of order.
			Timestamp = DateTime.Now;
			ProcessId = Process.GetCurrentProcess().Id;
			ThreadId = Thread.CurrentThread.ManagedThreadId;
			ThreadName = Thread.CurrentThread.Name;
            ApplicationDomainId = AppDomain.CurrentDomain.Id;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode()
		{
			// Uses only the fields Equals compares, so equal entries hash equally; a missing
			// process or domain id counts as 0.
			return (int)EntryId ^ (ProcessId ?? 0) ^ (ApplicationDomainId ?? 0);
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		public bool Equals(LogEntry other)
		{
			if (other == null)
			{
				return false;
			}

			// Two entries count as equal when they share an id in the same process and AppDomain,
			// even if they are different entry types.
			return EntryId == other.EntryId && ProcessId == other.ProcessId && ApplicationDomainId == other.ApplicationDomainId;
		}
	}
}
