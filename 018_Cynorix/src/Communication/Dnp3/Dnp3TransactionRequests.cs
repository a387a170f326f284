namespace Cynorix.Communication.Dnp3
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Request for a write time command transaction
	/// </summary>
	[DataContract]
	public class Dnp3WriteTimeRequest : Dnp3TransactionRequest
	{
		/// <summary>
		/// Only the ID is set, so WriteUTC stays false and DateTime stays at DateTime.MinValue
		/// until the caller assigns them.
		/// </summary>
		public Dnp3WriteTimeRequest( string id ) : base ( id )
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="id">The request ID</param>
		/// <param name="writeUtc">Write the time in UTC</param>
		/// <param name="dateTime">The date and time for the request</param>
		public Dnp3WriteTimeRequest( string id, bool writeUtc, DateTime dateTime ) : base( id )
		{
			// The flag and the time are stored separately; nothing here checks that dateTime.Kind
			// agrees with writeUtc, so the caller keeps them consistent.
			this.WriteUTC = writeUtc;
			this.DateTime = dateTime;
		}

		/// <summary>
		/// Get or set the flag to express desired time is in UTC time
		/// </summary>
		[DataMember]
		public bool WriteUTC { get; set; }

		/// <summary>
		/// Get or set the time to apply to the remote device
		/// </summary>
		[DataMember]
		public DateTime DateTime { get; set; }
	}

	/// <summary>
	/// Request for a integrity poll data transaction
	/// </summary>
	[DataContract]
	public class Dnp3IntegrityPollRequest : Dnp3TransactionRequest
	{
		/// <summary>
		/// An integrity poll carries no parameters beyond the request ID inherited from the base
		/// request.
		/// </summary>
		public Dnp3IntegrityPollRequest( string id ) : base ( id )
		{
		}
	}

	/// <summary>
	/// Response from a successful cold restart request
	/// </summary>
	[DataContract]
	public class Dnp3ColdRestartResponse : Dnp3TransactionResponse

	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="communicationReference">The reference from the response message</param>
		public Dnp3ColdRestartResponse( Guid communicationReference ) : base ( communicationReference )
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="communicationReference">The reference this response is associated with</param>
		/// <param name="restartTime">Potential delay in seconds actual restart up to 65,535 seconds</param>
		public Dnp3ColdRestartResponse( Guid communicationReference, uint restartTime ) : base ( communicationReference )
		{
			// The value is stored as given; a uint can exceed the 65,535 seconds stated above, and
			// nothing here limits it.
			this.RestartTime = restartTime;
		}

		/// <summary>
		/// Get or set the potential delay in seconds actual restart up to 65,535 seconds
		/// </summary>
		[DataMember]
		public uint RestartTime { get; set; }
	}

	/// <summary>
	/// Request for a read class data transaction
	/// </summary>
	[DataContract]
	public class Dnp3ReadClassRequest : Dnp3TransactionRequest
	{
		/// <summary>
		/// All four class flags default to false, Qualifier to its zero member
		/// QUAL_16BIT_FREE_FORMAT and MaxQuantity to 0, so a caller sets the ones the read needs.
		/// </summary>
		public Dnp3ReadClassRequest( string id ) : base ( id )
		{
		}

		/// <summary>
		/// Get or set how to qualify the read
		/// </summary>
		[DataMember]
		public Dnp3Qualifier Qualifier { get; set; }

		/// <summary>
		/// Get or set class 0 point type
		/// </summary>
		[DataMember]
		public bool Class0 { get; set; }

		/// <summary>
		/// Get or set class 1 point type
		/// </summary>
		[DataMember]
		public bool Class1 { get; set; }

		/// <summary>
		/// Get or set class 2 point type
		/// </summary>
		[DataMember]
		public bool Class2 { get; set; }

		/// <summary>
		/// Get or set class 3 point type
		/// </summary>
		[DataMember]
		public bool Class3 { get; set; }

		/// <summary>
		/// Get or set the maximum quantity of objects to read
		/// </summary>
		[DataMember]
		public ushort MaxQuantity { get; set; }
	}

	/// <summary>
	/// Request for a generic control point command transaction
	/// </summary>
	[DataContract]
	public class Dnp3GenericControlPointsRequest : Dnp3TransactionRequest
	{
		/// <summary>
		/// ControlPoints is left null by this constructor; consumers need to handle a null list as
		/// well as an empty one.
		/// </summary>
		public Dnp3GenericControlPointsRequest( string id ) : base( id )
		{
		}

		/// <summary>
		/// Get or set a list of requested commands
		/// </summary>
		[DataMember]
		public FdtList<Dnp3ControlPointRequest> ControlPoints { get; set; }
	}
}
