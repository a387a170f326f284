/*
 * Serializable request that lists, for each Guid key, the parameter ids to upload.
 */
using System;
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUiMessages;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
	[DataContract]
	public class InitializeUploadRequest : RequestBase
	{
		// ------------------------------------------------------------------------------------

		public InitializeUploadRequest(Guid invokeId)
			: base(invokeId)
		{
			// Created empty here so senders can add entries at once. A deserialized message gets
			// the dictionary from its payload instead.
			ParameterIds = new Dictionary<Guid, IList<string>>();
		}

		// ------------------------------------------------------------------------------------

		[DataMember]
		public IDictionary<Guid, IList<string>> ParameterIds { get; set; }
	}
}
