using SydaRio.DtmManager.DtmUiMessages;
using System;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.TorteVo.Shared.Messages
{
    /// <summary>
    /// Send a custom request to the Device and retrieve the output data.
    /// Custom device-specific functions would be performed through this request.
    /// </summary>
    [DataContract]
    public class TorteVoSpecificFunctionRequest : RequestBase
    {
        /// <summary>
        /// Constructs new request instance.
        /// </summary>
        /// <param name="invokeId">Message identifier of the request. That value is used for the corresponding response only.</param>
        public TorteVoSpecificFunctionRequest(Guid invokeId) : base(invokeId) { }

        /// <summary>
        /// Data for the specific functionality
        /// </summary>
        [DataMember]
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// Response for <see cref="TorteVoSpecificFunctionRequest"/>.
    /// </summary>   
    public class TorteVoSpecificFunctionResponse : Cynorix.Dtm.DtmResponseMessage
    {
        /// <summary>
        /// Constructs new response instance.
        /// </summary>    
        public TorteVoSpecificFunctionResponse() : base() { }
    }
}
