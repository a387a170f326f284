/*
 * Data contract request that carries a single culture name string.
 */
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	[DataContract]
	public class ChangeCultureRequest : TransporterRequest
	{
		[DataMember]
		public string CultureName { get; set; }
	}
}
