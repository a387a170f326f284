namespace Cynorix.Communication.Dnp3
{
	using System;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization;

	/// <summary>
	/// The datatype for the response of an integrity poll transaction
	/// </summary>
	[DataContract]
	public class Dnp3IntegrityPollResponse : Dnp3TransactionResponse
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="communicationReference">The reference from the response message</param>
		public Dnp3IntegrityPollResponse( Guid communicationReference ) : base ( communicationReference )
		{
		}

		/// <summary>
		/// Get or set a list of point values for the integrity poll transaction
		/// </summary>
		[DataMember]
		public FdtList<Dnp3PointValue> PointValues { get; set; }
	}

	/// <summary>
	/// The datatype for the response of an activate configuration transaction
	/// </summary>
	[DataContract]
	public class Dnp3ActivateConfigurationResponse : Dnp3TransactionResponse
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="communicationReference">The reference from the response message</param>
		public Dnp3ActivateConfigurationResponse( Guid communicationReference ) : base ( communicationReference )
		{
		}
	}

	/// <summary>
	/// The datatype for a response to a protocol device disconnect request
	/// </summary>
	[DataContract]
	public class Dnp3DisconnectResponse : DisconnectResponse
	{
		/// <summary>
		/// Constructor for the disconnect response
		/// </summary>
		/// <param name="communicationReference">The communication reference from the disconnect request message</param>
		public Dnp3DisconnectResponse( Guid communicationReference )
		{
			// Copying the request's reference lets the receiver match this response to the
			// disconnect it answers.
			this.CommunicationReference = communicationReference;
		}

		/// <summary>
		/// No DNP3-specific checks are added; only the base verification runs.
		/// </summary>
		public override void Verify()
		{
			base.Verify();
		}
	}
}
