namespace Telsarel.Core.DataAccess
{
	/// <summary>
	///     To represent the Current DataType of the PAO data, which is mapped to particular dropdown in the UI.
	/// </summary>
	public enum AddressDataTypeInfo
	{
		/// <summary>
		///     Data will be represented in the dropdown as a string.
		/// </summary>
		String,

		/// <summary>
		///     Data will be represented in number type dropdown i.e. numbers from 0 to n.
		/// </summary>
		Number,

		/// <summary>
		///     Data will be represented as a list type dropdown.
		/// </summary>
		List,

		/// <summary>
		///     Data will be represented as a IP address type with appropriate validation.
		/// </summary>
		IpAddress
	}
}
