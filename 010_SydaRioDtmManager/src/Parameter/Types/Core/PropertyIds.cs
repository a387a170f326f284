namespace SydaRio.DtmManager.Parameter.Types.Core
{
	/// <summary>
	/// IDs of standard parameter properties.
	/// </summary>
	public class PropertyIds
	{
		/// <summary>
		/// Read all properties.
		/// </summary>
		public const ushort All = 0x0000;

		/// <summary>
		/// Id of a parameter.
		/// </summary>
		public const ushort Id = 0xFFFF;

		/// <summary>
		/// Id of the editability property (read-only).
		/// </summary>
		public const ushort IsEditable = 1;

		/// <summary>
		/// Id of the readable property (read-only).
		/// </summary>
		public const ushort IsReadable = 2;

		/// <summary>
		/// Id of the writeable property (read-only).
		/// </summary>
		public const ushort IsWriteable = 3;

		/// <summary>
		/// Id of the label property (read-only).
		/// </summary>
		public const ushort Label = 4;

		/// <summary>
		/// Id of the unit property (read-only).
		/// </summary>
		public const ushort Unit = 5;

		/// <summary>
		/// Id of the formatting property (read-only).
		/// </summary>
		public const ushort DisplayFormat = 6;

		/// <summary>
		/// Id of the insecure property (read-only).
		/// </summary>
		public const ushort IsInsecure = 7;

		/// <summary>
		/// Id of the Dynamic property (read-only).
		/// </summary>
		public const ushort IsDynamic = 8;

		/// <summary>
		/// Id of the validation state property (read-only).
		/// </summary>
		public const ushort IsValid = 9;

		/// <summary>
		/// Id of the error info property (read-only).
		/// </summary>
		public const ushort ErrorInfo = 10;

		/// <summary>
		/// Id of the validation error property (read-only).
		/// </summary>
		public const ushort ValidationError = 11;

		/// <summary>
		/// Id of the maximum length property (read-only).
		/// </summary>
		public const ushort MaximumLength = 12;

		/// <summary>
		/// Id of the minimum length property (read-only).
		/// </summary>
		public const ushort MinimumLength = 13;

		/// <summary>
		/// Id of the Value property.
		/// </summary>
		public const ushort Value = 14;

		/// <summary>
		/// Id of the maximum value property (read-only).
		/// </summary>
		public const ushort MaximumValue = 15;

		/// <summary>
		/// Id of the minimum value property (read-only).
		/// </summary>
		public const ushort MinimumValue = 16;

		/// <summary>
		/// Enumeration Entries.
		/// </summary>
		public const ushort Entries = 17;

		/// <summary>
		/// Id of the default value property (read-only).
		/// </summary>
		public const ushort DefaultValue = 18;

		/// <summary>
		/// Id of the distinct values property (read-only).
		/// </summary>
		public const ushort DistinctValues = 19;

		/// <summary>
		/// Id of the visible property (read-only).
		/// </summary>
		public const ushort Visible = 20;

		/// <summary>
		/// Id of the description property (read-only).
		/// </summary>
		public const ushort Description = 21;

		/// <summary>
		/// Id of the format property for editing the parameter value. (read-only).
		/// </summary>
		public const ushort EditFormat = 22;

		/// <summary>
		/// Id of the flag, if a parameter belongs to the primary group. (read-only).
		/// </summary>
		public const ushort PrimaryGroup = 23;

		/// <summary>
		/// Value shown instead of the value (online parameters).
		/// </summary>
		public const ushort AlternativeValue = 24;

		/// <summary>
		/// The private constructor prevents instances; the class is used only for its constants.
		/// </summary>
		private PropertyIds()
		{
		}
	}
}
