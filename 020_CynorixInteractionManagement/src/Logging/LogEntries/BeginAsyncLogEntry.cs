using System.Collections.ObjectModel;
using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// A step of an asynchronous call begins (Begin, End, Cancel, callback, progress, abort, subscription); AsyncEntryId ties the steps of one call together.
	/// </summary>
	public class BeginAsyncLogEntry : LogEntry
	{
		public BeginAsyncLogEntry(uint asyncEntryId)
		{
			AsyncEntryId = asyncEntryId;
		}

		public BeginAsyncLogEntry(uint entryId, uint asyncEntryId)
			: base(entryId)
		{
			AsyncEntryId = asyncEntryId;
		}

		public override LogEntryType EntryType
		{
			get { return LogEntryType.BeginAsync; }
		}

		public uint AsyncEntryId { get; set; }

		public AsyncLogEntryType AsyncEntryType { get; set; }

		public string MethodName { get; set; }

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
