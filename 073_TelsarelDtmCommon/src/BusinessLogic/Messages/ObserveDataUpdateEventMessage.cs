namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Cynorix.Dtm;

    using SydaRio.DtmManager.DtmUiMessages;

    /// <summary>
    /// The observe data update event message.
    /// </summary>
    [DataContract]
    public class ObserveDataUpdateEventMessage : DtmEventMessage
    {
        /// <summary>
        /// Gets or sets the parameter infos.
        /// </summary>
        [DataMember]
        public Dictionary<string, ParameterUiInfo> ParameterInfos { get; set; }
    }
}
