namespace SydaRio.DtmManager.Parameter.Types.Core
{
	using System;
    using System.Collections.ObjectModel;

	/// <summary>
	/// EventArgs object for ParametersChanged events.
	/// </summary>
	public class ParametersChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ParametersChangedEventArgs"/> class.
		/// </summary>
		/// <param name="parameterIds">The parameter ids.</param>
		public ParametersChangedEventArgs(ReadOnlyCollection<string> parameterIds)
		{
			// The collection is stored as given, with no copy and no null check.
			this.ParameterIds = parameterIds;
		}

		/// <summary>
		/// Gets the parameter ids.
		/// </summary>
		/// <value>
		/// The parameter ids.
		/// </value>
		public ReadOnlyCollection<string> ParameterIds { get; private set;  }
	}
}
