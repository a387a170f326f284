/*
 * Request to synchronize DTM and device data. The DataSource is fixed at construction together
 * with the invoke id and serialized as a data member.
 */
using System;
using System.Runtime.Serialization;

using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.ParameterExposure;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class SyncDtmAndDeviceDataRequest : RequestBase
    {
        public SyncDtmAndDeviceDataRequest(Guid invokeId, DataSource dataSource)
            : base(invokeId)
        {
            DataSource = dataSource;
        }

        [DataMember]
        public DataSource DataSource { get; private set; }
    }
}
