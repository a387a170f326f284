namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System;
    using System.Runtime.Serialization;

    using SydaRio.DtmManager.DtmUiMessages;
    using SydaRio.DtmManager.ParameterExposure;

    /// <summary>
    /// The sync dtm and device data request.
    /// </summary>
    [DataContract]
    public class SyncDtmAndDeviceDataRequest : RequestBase
    {
        /// <summary>
        /// dataSource says which side's data wins the sync, the device or the DTM.
        /// </summary>
        public SyncDtmAndDeviceDataRequest(Guid invokeId, DataSource dataSource)
            : base(invokeId)
        {
            this.DataSource = dataSource;
        }

        /// <summary>
        /// Gets the data source (device or dtm).
        /// </summary>
        [DataMember]
        public DataSource DataSource { get; private set; }
    }
}
