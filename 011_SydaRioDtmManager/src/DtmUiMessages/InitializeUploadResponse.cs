/*
 * Serializable reply that maps each Guid key to the UI info of its parameters, keyed by parameter
 * id.
 */
using SydaRio.DtmManager.DtmUiMessages;
using System;
using System.Collections.Generic;

using Cynorix.Dtm;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
	[DataContract]
	public class InitializeUploadResponse : DtmResponseMessage
	{
		// ------------------------------------------------------------------------------------

		public InitializeUploadResponse()
		{
			// Starts empty so replies can be filled entry by entry. Deserialization bypasses the
			// constructor.
			ParameterInfos = new Dictionary<Guid, Dictionary<string, ParameterUiInfo>>();
		}

		// ------------------------------------------------------------------------------------

		[DataMember]
		public Dictionary<Guid, Dictionary<string, ParameterUiInfo>> ParameterInfos { get; set; }
	}
}
