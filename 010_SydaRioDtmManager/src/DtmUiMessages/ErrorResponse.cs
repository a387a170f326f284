/*
 * Data-contract response that carries a text error description; the parameterless constructor
 * leaves it null.
 */
using Cynorix.Dtm;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
	[DataContract]
	public class ErrorResponse : DtmResponseMessage
	{
		public ErrorResponse()
		{
		}

		public ErrorResponse(string errorDescription)
		{
			ErrorDescription = errorDescription;
		}

		[DataMember]
		public string ErrorDescription
		{
			get;
			set;
		}
	}
}
