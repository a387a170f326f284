namespace Telsarel.Dtm.Act20cGwt1.Shared.Messages
{
    using System;
    using System.Runtime.Serialization;
    using Cynorix.Dtm;

    /// <summary>
    /// Request to Update station configuration
    /// </summary>
    [DataContract]
    public class UpdateStationConfigurationRequest : SydaRio.DtmManager.DtmUiMessages.RequestBase
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="invokeId">invoke id</param>
        public UpdateStationConfigurationRequest(Guid invokeId)
            : base(invokeId)
        {
        }
    }

    /// <summary>
    /// Response for station configuration
    /// </summary>
    [DataContract]
    public class UpdateStationConfigurationResponse : DtmResponseMessage
    {
    }
}
