/*
 * Request naming a DTM root path and the dynamic class reference of the info builder to load.
 */
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace Cynorix.ClrExtension.Common.Messages
{
	[DataContract]
	public class LoadDtmInfoBuilderRequest : TransporterRequest
	{
		[DataMember]
		public string DtmRootPath { get; set; }

		[DataMember]
		public DynamicClassReference DtmInfoRef { get; set; }
	}
}
