namespace Cynorix.Dtm.Network.Dnp3
{
	using System.Runtime.Serialization;
	using Cynorix.Dtm;
	using Cynorix.Datatypes;
	using Fdt;

	/// <summary>
	/// Support the datatype Dnp3 for a network
	///
	/// A Dnp3 network co-relates a set of device's to single serial or TCP
	/// communication end-point for communication with a device.
	/// </summary>
	[DataContract]
	public class Dnp3NetworkData : ProtocolNetworkData
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="deviceDescriptionReference">Device description reference</param>
		public Dnp3NetworkData(Document deviceDescriptionReference)
		{
			// The reference is stored even if null; IsRequired only takes effect when the contract
			// is deserialized.
			this.DeviceDescriptionReference = deviceDescriptionReference;
		}

		/// <summary>
		/// Get or set the device description reference
		/// </summary>
		[DataMember(IsRequired = true)]
		public Document DeviceDescriptionReference { get; set; }

		/// <summary>
		/// Get the flag to determine if connection is made to write values
		/// Y - Readable/Writable
		/// N - Read only
		/// </summary>
		/// <returns>false</returns>
		protected override bool GetIsWritable()
		{
			// Always false, so every DNP3 network built from this class is reported as read only.
			return false;
		}

		/// <summary>
		/// Empty and does not call the base Verify, so no checks run for this type.
		/// </summary>
		public override void Verify()
		{
		}
	}

	/// <summary>
	/// Support the Dnp3 serial address selection for a device
	/// </summary>

	[DataContract]
	public class Dnp3DeviceSerialAddress : Dnp3DeviceAddress
	{
		/// <summary>
		/// Transform the Serial device address to the URI host name string
		/// </summary>
		/// <returns>IP host name pattern suitable for direct use as URI host name</returns>
		protected override string TransformDeviceAddress()
		{
			// Invariant culture keeps the number free of culture-specific formatting, so the same
			// address gives the same host string on every machine.
			return TargetAddress.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
