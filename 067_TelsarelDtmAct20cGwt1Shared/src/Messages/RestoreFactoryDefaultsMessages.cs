namespace Telsarel.Dtm.Act20cGwt1.Shared.Messages
{
    using System;
    using System.Runtime.Serialization;
    using Cynorix.Dtm;
    
    /// <summary>
    /// Request for restoring factory defaults
    /// </summary>
    [DataContract]
    public class RestoreFactoryDefaultsRequest : SydaRio.DtmManager.DtmUiMessages.RequestBase
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="invokeId">invoke id</param>
        /// <param name="options">restore options</param>
        public RestoreFactoryDefaultsRequest(Guid invokeId, RestoreFactoryDefaultsOptions options)
            : base(invokeId)
        {
            // Options is marked IsRequired, so the serialized request must always carry this
            // element.
            this.Options = options;
        }

        /// <summary>
        /// Gets the options
        /// </summary>
        [DataMember(IsRequired = true)]
        public RestoreFactoryDefaultsOptions Options { get; private set; }
    }

    /// <summary>
    /// Response for restore factory defaults
    /// </summary>
    public class RestoreFactoryDefaultsResponse : DtmResponseMessage
    {
        /// <summary>
        /// Gets or sets the error description
        /// </summary>
        [DataMember(IsRequired = false)]
        public string ErrorDescription { get; set; }
    }
}
