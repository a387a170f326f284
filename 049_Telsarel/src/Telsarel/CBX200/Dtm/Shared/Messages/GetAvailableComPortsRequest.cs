using System;
using System.Runtime.Serialization;
using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.CBX200.Dtm.Shared.Messages
{
    /// <summary>
    /// Represents a request for the current list of available com ports.
    /// </summary>
    [DataContract]
    public class GetAvailableComPortsRequest : RequestBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetAvailableComPortsRequest"/> class.
        /// </summary>
        /// <param name="invokeId">The unique request identifier.</param>
        public GetAvailableComPortsRequest(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
