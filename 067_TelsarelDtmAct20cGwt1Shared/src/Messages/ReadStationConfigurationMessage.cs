namespace Telsarel.Dtm.Act20cGwt1.Shared.Messages
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Cynorix.Dtm;

    /// <summary>
    /// Request to read the current station configuration
    /// </summary>
    [DataContract]
    public class ReadStationConfigurationRequest : SydaRio.DtmManager.DtmUiMessages.RequestBase
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="invokeId">invoke id</param>
        public ReadStationConfigurationRequest(Guid invokeId)
            : base(invokeId)
        {
        }
    }

    /// <summary>
    /// Response for station configuration
    /// </summary>
    [DataContract]
    public class ReadStationConfigurationResponse : DtmResponseMessage
    {
        /// <summary>
        /// details on the station configuration changes
        /// </summary>
        [DataMember(IsRequired = false)]
        public IEnumerable<StationConfigurationDetail> Details { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is in sync
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsInSync { get; set;  }
    }

    /// <summary>
    /// Details of station configuration changes
    /// </summary>
    [DataContract]
    public class StationConfigurationDetail
    {
        /// <summary>
        /// Gets or sets changeDescription
        /// </summary>
        [DataMember(IsRequired = false)]
        public String ChangeDescription { get; set; }

        /// <summary>
        /// Gets or sets changeDescriptionDetails
        /// </summary>
        [DataMember(IsRequired = false)]
        public String ChangeDescriptionDetails { get; set; }

        /// <summary>
        /// Gets or sets address
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Address { get; set; }

        /// <summary>
        /// Gets or sets moduleType
        /// </summary>
        [DataMember(IsRequired = false)]
        public string ModuleType { get; set; }
    }
}
