/*
 * Request that names, through one ObjectReference, the target object to dispose.
 */
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	[DataContract]
	public class DisposeRequest : TransporterRequest
	{
		[DataMember]
		public ObjectReference Target { get; set; }
	}
}
