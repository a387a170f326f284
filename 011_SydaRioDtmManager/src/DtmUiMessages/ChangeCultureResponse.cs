/*
 * Serializable reply that carries a culture name. The constructor sets the name, and the private
 * setter keeps it read-only for callers while deserialization can still fill it.
 */
using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;

using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
	[DataContract]
	public class ChangeCultureResponse : DtmResponseMessage
	{
		// ---------------------------------------------------------------------------------------------

		public ChangeCultureResponse(string cultureName)
		{
			CultureName = cultureName;
		}

		// ---------------------------------------------------------------------------------------------

		[DataMember]
		public string CultureName { get; private set; }
	}
}
