namespace Telsarel.Core.DataAccess
{
	/// <summary>
	///     The data category.
	/// </summary>
	public enum DataCategory
	{
		/// <summary>
		/// The process data.
		/// </summary>
		ProcessData,

		/// <summary>
		/// The diagnostic data.
		/// </summary>
		DiagnosticData,

		/// <summary>
		/// The info.
		/// </summary>
		Info,

		Device,

		Alarm,

		Measurement
	}
}
