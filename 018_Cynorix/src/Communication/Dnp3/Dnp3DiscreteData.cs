namespace Cynorix.Communication.Dnp3
{
	using System;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization;

	/// <summary>
	/// A point for string data
	/// </summary>
	[DataContract]
	public class Dnp3StringPoint : FdtDatatype<Dnp3StringPoint>
	{
		/// <summary>
		/// Get or set the point number of these string data values
		/// </summary>
		[DataMember(IsRequired = true)]
		public ushort PointNumber { get; set; }

		/// <summary>
		/// Get or set the string values
		/// </summary>
		[DataMember(IsRequired = true)]
		public string PointValue { get; set; }
	}

	/// <summary>
	/// Response for the read virtual terminal transaction
	/// </summary>
	[DataContract]
	public class Dnp3ReadVirtualTerminalResponse : Dnp3TransactionResponse
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="communicationReference">The reference from the response message</param>
		public Dnp3ReadVirtualTerminalResponse( Guid communicationReference ) : base ( communicationReference )
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="communicationReference">The reference from the response message</param>
		/// <param name="point">The volatile memory point</param>
		/// <param name="bytes">The byte array in the received volatile memory string</param>
		public Dnp3ReadVirtualTerminalResponse( Guid communicationReference, ushort point, byte[] bytes ) : base ( communicationReference )
		{
			// The point number is kept alongside the raw bytes so the receiver knows which
			// terminal point produced them.
			this.Point = point;
			// The array reference is stored as passed, so later changes by the caller to the same
			// array show through this response.
			this.Bytes = bytes;
		}

		/// <summary>
		/// Get or set the source point number of the virtual memory terminal
		/// </summary>
		[DataMember]
		public ushort Point { get; set; }

		/// <summary>
		/// Get ot set a byte array that contains the string data
		/// </summary>
		[DataMember]
		public byte[] Bytes { get; set; }
	}
}
