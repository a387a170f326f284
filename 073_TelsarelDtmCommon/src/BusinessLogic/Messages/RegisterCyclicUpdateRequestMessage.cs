namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System;
    using System.Runtime.Serialization;

    using Cynorix.Dtm;

    using SydaRio.DtmManager.DtmUiMessages;

    /// <summary>
    /// The register cyclic update request message.
    /// </summary>
    [DataContract]
    public class RegisterCyclicUpdateRequestMessage : RequestBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RegisterCyclicUpdateRequestMessage"/> class.
        /// </summary>
        /// <param name="invokeId">The invoke id.</param>
        public RegisterCyclicUpdateRequestMessage(Guid invokeId)
            : base(invokeId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RegisterCyclicUpdateRequestMessage"/> class.
        /// </summary>
        /// <param name="invokeId">The invoke identifier.</param>
        /// <param name="dtmRequestMessage">The UI request message.</param>
        public RegisterCyclicUpdateRequestMessage(Guid invokeId, DtmRequestMessage dtmRequestMessage)
            : base(invokeId)
        {
            // Wraps the UI request to be repeated by the cyclic update. The one-argument
            // constructor leaves it null.
            this.DtmRequestMessage = dtmRequestMessage;
        }

        /// <summary>
        /// Gets or sets the UI request message.
        /// </summary>
        [DataMember]
        public DtmRequestMessage DtmRequestMessage
        {
            get;
            set;
        }
    }
}
