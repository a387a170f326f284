/*
 * Response returning a reference to the loaded DTM info object plus the root path as the receiver
 * resolved it.
 */
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	[DataContract]
	public class LoadDtmInfoBuilderResponse : TransporterResponse
	{
		[DataMember]
		public ObjectReference DtmInfoReference { get; set; }

		[DataMember]
		public string ResolvedDtmRootPath { get; set; }
	}
}
