using System;
using System.Runtime.Serialization;
using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.CBX200.Dtm.Shared.Messages
{
    /// <summary>
    /// Represents a request for the available child DTMs.
    /// </summary>
    [DataContract]
    public class GetAvailableChildDtms : RequestBase
    {
        /// <summary>
        /// Only the invoke id, passed to RequestBase, is set. This message carries no other fields.
        /// </summary>
        public GetAvailableChildDtms(Guid invokeId) 
            : base(invokeId)
        {
        }
    }
}
