using System.Runtime.Serialization;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;

namespace Cynorix.ClrExtension.Common.Messages
{
	/// <summary>
    /// Message structure defining a request to create a <see cref="ClientWindow"/> and
    /// to open it (show it).
    /// </summary>
	[DataContract]
	public class CreateClientWindowRequest : TransporterRequest
	{
        /// <summary>
        /// Gets or sets the DTM object which implements <see cref="IUiFunction"/>
        /// interface.
        /// </summary>
		[DataMember]
		public ObjectReference DtmUiFunction { get; set; }
	}
}
