/*
 * Serializable request that asks, under an invoke id, for the changes of one page to be applied.
 * Apply is set to true in the constructor.
 */
using System;
using SydaRio.DtmManager.DtmUiMessages;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
	[DataContract]
	public class ApplyChangesRequest : RequestBase
	{
		// ------------------------------------------------------------------------------------

		public ApplyChangesRequest(Guid invokeId)
			: base(invokeId)
		{
			// Only a constructed message gets true here. The data contract serializer does not run
			// constructors, so a received message takes Apply from its payload.
			Apply = true;
		}

		// ------------------------------------------------------------------------------------

		[DataMember]
		public Guid PageId { get; set; }

		// ------------------------------------------------------------------------------------

		[DataMember]
		public bool Apply { get; set; }
	}
}
