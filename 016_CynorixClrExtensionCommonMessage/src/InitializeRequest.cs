/*
 * Request carrying two configuration strings: one for the interaction manager, one for the app
 * domain extension.
 */
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	[DataContract]
	public class InitializeRequest : TransporterRequest
	{
		[DataMember]
		public string InteractionManagerConfiguration { get; set; }

		[DataMember]
		public string AppDomainExtensionConfiguration { get; set; }
	}
}
