using System;
using System.Runtime.Serialization;
using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.CBX200.Dtm.Shared.Messages
{
    /// <summary>
    /// Represents a request for retrieving the state of the DTM.
    /// </summary>
    [DataContract]
    public class GetDtmCommunicationStateRequest : RequestBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDtmCommunicationStateRequest"/> class.
        /// </summary>
        /// <param name="invokeId">The unique request identifier.</param>
        public GetDtmCommunicationStateRequest(Guid invokeId) 
            : base(invokeId)
        {
        }
    }
}
