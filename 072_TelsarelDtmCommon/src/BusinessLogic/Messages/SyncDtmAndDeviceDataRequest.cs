/*
 * Request derived from RequestBase that names a DataSource for syncing DTM and device data; the
 * constructor fixes the value next to the invoke Guid, and it is serialized as a DataMember.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System;
    using System.Runtime.Serialization;
    using SydaRio.DtmManager.DtmUiMessages;
    using SydaRio.DtmManager.ParameterExposure;

    [DataContract]
    public class SyncDtmAndDeviceDataRequest : RequestBase
    {
        public SyncDtmAndDeviceDataRequest(
            Guid invokeId,
            DataSource dataSource) :
            base(invokeId)
        {
            DataSource = dataSource;
        }

        [DataMember]
        public DataSource DataSource { get; private set; }
    }
}
