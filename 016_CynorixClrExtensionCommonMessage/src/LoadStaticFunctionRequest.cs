using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace Cynorix.ClrExtension.Common.Messages
{
	/// <summary>
	/// Request to load a static function.
	/// </summary>
	[DataContract]
	public class LoadStaticFunctionRequest : TransporterRequest
	{
		/// <summary>
		/// Gets or sets the DTM root path.
		/// </summary>
		/// <value>The DTM root path.</value>
		[DataMember]
		public string DtmRootPath { get; set; }

		/// <summary>
		/// Gets or sets the static function reference.
		/// </summary>
		/// <value>The static function reference.</value>
		[DataMember]
		public DynamicClassReference StaticFunctionRef { get; set; }
	}
}
