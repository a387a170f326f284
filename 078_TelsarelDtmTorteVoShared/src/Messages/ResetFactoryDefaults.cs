using SydaRio.DtmManager.DtmUiMessages;
using System;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.TorteVo.Shared.Messages
{
    /// <summary>
    /// Resetting the device to factory settings request
    /// </summary>
    [DataContract]
    public class ResetFactoryDefaultsRequest : RequestBase
    {
        /// <summary>
        /// Constructs new request instance.
        /// </summary>
        /// <param name="invokeId">Message identifier of the request. That value is used for the corresponding response only.</param>
        public ResetFactoryDefaultsRequest(Guid invokeId) : base(invokeId) { }

        /// <summary>
        /// Data for the specific functionality
        /// </summary>
        [DataMember]
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// Response for <see cref="ResetFactoryDefaultsRequest"/>.
    /// </summary>    
    public class ResetFactoryDefaultsResponse : Cynorix.Dtm.DtmResponseMessage
    {
        /// <summary>
        /// Constructs new reset response instance.
        /// </summary>    
        public ResetFactoryDefaultsResponse() : base() { }
    }
}
