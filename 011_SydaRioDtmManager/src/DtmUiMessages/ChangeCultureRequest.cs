/*
 * Serializable request that carries, under an invoke id, the name of a culture to switch to. The
 * name is fixed by the constructor, and the private setter still lets deserialization fill it.
 */
using SydaRio.DtmManager.DtmUiMessages;
using System;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
	[DataContract]
	public class ChangeCultureRequest : RequestBase
	{
		// ---------------------------------------------------------------------------------------------

		public ChangeCultureRequest(Guid invokeId, string cultureName)
			: base(invokeId)
		{
			// The name is stored as given, with no check for null or an unknown culture.
			CultureName = cultureName;
		}

		// ---------------------------------------------------------------------------------------------

		[DataMember]
		public string CultureName { get; private set; }
	}
}
