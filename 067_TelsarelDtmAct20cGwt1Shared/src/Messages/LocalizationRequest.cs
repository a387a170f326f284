namespace Telsarel.Dtm.Act20cGwt1.Shared.Messages
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Message for localization request on a station
    /// </summary>
    [DataContract]
    public class LocalizationRequest : SydaRio.DtmManager.DtmUiMessages.RequestBase
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="invokeId">invoke id</param>
        /// <param name="enable">switch on/off</param>
        public LocalizationRequest(Guid invokeId, bool enable)
            : base(invokeId)
        {
            // True starts the LED locating indication and false stops it before it times out on
            // its own.
            this.Enable = enable;
        }

        /// <summary>
        /// Gets enable
        /// </summary>
        [DataMember]
        public bool Enable { get; private set; }
    }
}
