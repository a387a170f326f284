/*
 * Response returning the loaded DTM UI's object reference and the root path the receiver resolved.
 */
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	[DataContract]
	public class LoadDtmUiResponse : TransporterResponse
	{
		[DataMember]
		public ObjectReference DtmUiReference { get; set; }

		[DataMember]
		public string ResolvedDtmRootPath { get; set; }
	}
}
