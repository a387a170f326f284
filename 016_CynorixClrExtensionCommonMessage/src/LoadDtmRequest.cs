/*
 * Request to load a DTM from a root path and dynamic class reference, passing a UI culture name
 * along.
 */
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace Cynorix.ClrExtension.Common.Messages
{
	[DataContract]
	public class LoadDtmRequest : TransporterRequest
	{
		[DataMember]
		public string DtmRootPath { get; set; }

		[DataMember]
		public DynamicClassReference DtmRef { get; set; }

		[DataMember]
		public string UiCulture { get; set; }
	}
}
