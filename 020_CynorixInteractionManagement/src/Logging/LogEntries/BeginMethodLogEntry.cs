/*
 * Log entry for the start of a synchronous method call, holding the method name and the
 * parameters, with EntryType fixed to BeginMethod.
 */
using System.Collections.ObjectModel;
using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A synchronous method call on an interactor begins.
	/// </summary>
	public class BeginMethodLogEntry : LogEntry
	{
		public BeginMethodLogEntry()
		{
		}

		public BeginMethodLogEntry(uint entryId)
			: base(entryId)
		{
		}

		public override LogEntryType EntryType
		{
			get { return LogEntryType.BeginMethod; }
		}

		public string MethodName { get; set; }

		/// <summary>
		/// Stays null until SetParameters is called; the Parameters property only exposes it.
		/// </summary>
		private ReadOnlyCollection<IParameterInfo> _parameters;

		public ReadOnlyCollection<IParameterInfo> Parameters
		{
			get { return _parameters; }
		}

		public void SetParameters(ReadOnlyCollection<IParameterInfo> parameters)
		{
			_parameters = parameters;
		}
	}
}
