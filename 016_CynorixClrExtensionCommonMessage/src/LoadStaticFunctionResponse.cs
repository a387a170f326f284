using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace Cynorix.ClrExtension.Common.Messages
{
	/// <summary>
	/// Response data object for <see cref="LoadStaticFunctionRequest"/>.
	/// </summary>
	[DataContract]
	public class LoadStaticFunctionResponse : TransporterResponse
	{
		/// <summary>
		/// Gets or sets the reference to the static function DTM object.
		/// </summary>
		[DataMember]
		public ObjectReference StaticFunctionReference { get; set; }

		/// <summary>
		/// Gets or sets the resolved DTM root path.
		/// </summary>
		[DataMember]
		public string ResolvedDtmRootPath { get; set; }
	}
}
