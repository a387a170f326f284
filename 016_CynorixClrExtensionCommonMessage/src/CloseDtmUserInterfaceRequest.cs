/*
 * Data contract request carrying one HostWindowReference, the window the request names.
 */
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	[DataContract]
	public class CloseDtmUserInterfaceRequest : TransporterRequest
	{
		[DataMember]
		public HostWindowReference WindowReference { get; set; }
	}
}
