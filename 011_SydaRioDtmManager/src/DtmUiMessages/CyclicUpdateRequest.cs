/*
 * Serializable request for cyclic updates, sent under an invoke id. It names an Id, the parameter
 * ids to watch and an Interval. All three are plain settable properties: ParameterIds stays null
 * and Interval stays 0 unless the sender sets them, and this class fixes no unit for Interval.
 */
using System;
using System.Runtime.Serialization;
using SydaRio.DtmManager.DtmUiMessages;
using Cynorix.Dtm;

namespace SydaRio.DtmManager.DtmUiMessages
{
	[DataContract]
	public class CyclicUpdateRequest : RequestBase
	{
		// ----------------------------------------------------------------------------------------------------

		public CyclicUpdateRequest(Guid invokeId)
			: base(invokeId)
		{
		}

		// ----------------------------------------------------------------------------------------------------

		[DataMember]
		public Guid Id { get; set; }

		// ----------------------------------------------------------------------------------------------------

		[DataMember]
		public String[] ParameterIds { get; set; }

		// ----------------------------------------------------------------------------------------------------

		[DataMember]
		public int Interval { get; set; }
	}
}
