namespace Cynorix.Dtm.Network.Dnp3
{
	using System.Runtime.Serialization;

	using Fdt;
	using Cynorix.Communication.Dnp3;

	/// <summary>
	/// Sample implementation of AddressingModeSelection type for Dnp3
	/// </summary>
	[DataContract]
	public enum AddressingModeSelection
	{
		/// <summary>
		/// Direct connection of remote device to host computer serial port
		/// </summary>
		[EnumMember]
		Dnp3Serial,

		/// <summary>
		/// Indirect connection via an IP connected device to host computer ethernet port
		/// </summary>
		[EnumMember]
		Dnp3Ip,

		/// <summary>
		/// Direct connection of a remote device to a host computer USB connection
		/// </summary>
		[EnumMember]
		Dnp3Usb,
	}
}
