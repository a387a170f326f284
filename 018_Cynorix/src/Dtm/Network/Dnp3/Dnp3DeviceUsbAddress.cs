namespace Cynorix.Dtm.Network.Dnp3
{
	using System.Runtime.Serialization;
	using Cynorix.Communication;

	/// <summary>
	/// Support the specialized USB address selection for a DNP3 device
	/// </summary>
	[DataContract]
	public class Dnp3DeviceUsbAddress : Dnp3DeviceAddress
	{
		/// <summary>
		/// Get or set the serial number of the device
		/// </summary>
		[DataMember(IsRequired = true)]
		public string DeviceSerialNumber { get; set; }

		/// <summary>
		/// Get or set if this is a locally connected device
		/// </summary>
		[DataMember(IsRequired = false)]
		public bool LocalConnection { get; set; }

		/// <summary>
		/// Transform the USB device address to the URI host name string
		/// </summary>
		/// <returns>IP host name pattern suitable for direct use as URI host name</returns>
		protected override string TransformDeviceAddress()
		{
			// Returned as is; a null serial number yields a null host name.
			return DeviceSerialNumber;
		}
	}
}
