/*
 * Response with the loaded DTM's object reference and the root path the receiver resolved.
 */
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	[DataContract]
	public class LoadDtmResponse : TransporterResponse
	{
		[DataMember]
		public ObjectReference DtmReference { get; set; }

		[DataMember]
		public string ResolvedDtmRootPath { get; set; }
	}
}
