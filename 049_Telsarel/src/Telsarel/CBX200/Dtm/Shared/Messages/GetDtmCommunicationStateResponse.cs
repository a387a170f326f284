using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace Telsarel.CBX200.Dtm.Shared.Messages
{
    /// <summary>
    /// Represents a response to an <see cref="GetDtmCommunicationStateRequest"/> message.
    /// </summary>
    public class GetDtmCommunicationStateResponse : DtmResponseMessage
    {
        /// <summary>
        /// Gets or sets a value indicating the state of the DTM.
        /// </summary>
        [DataMember]
        public bool IsDtmOnline { get; set; }
    }
}
