/*
 * Holds the end of a logged synchronous call: a settable return value and out parameters. The out
 * parameters have no setter and are set only through SetOutParameters; the getter returns that
 * same collection.
 */
using System.Collections.ObjectModel;
using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A synchronous method call returned; shares the entry id of its begin entry.
	/// </summary>
	public class EndMethodLogEntry : LogEntry
	{
		public EndMethodLogEntry(uint entryId)
			: base(entryId)
		{
		}

		/// <summary>
		/// LoggingService's MethodEnder builds end entries with this constructor, passing the begin
		/// entry.
		/// </summary>
		public EndMethodLogEntry(LogEntry relatedEntry)
			: base(relatedEntry)
		{
		}

		public override LogEntryType EntryType
		{
			get { return LogEntryType.EndMethod; }
		}

		private ReadOnlyCollection<IParameterInfo> _outParameters;

		public IParameterInfo ReturnValue { get; set; }

		public ReadOnlyCollection<IParameterInfo> OutParameters
		{
			get { return _outParameters; }
		}

		public void SetOutParameters(ReadOnlyCollection<IParameterInfo> outParameters)
		{
			_outParameters = outParameters;
		}
	}
}
