/*
 * Request that carries only an invoke id, passed to RequestBase, and asks for the device data
 * comparison result.
 */
using System;
using System.Runtime.Serialization;

using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class GetDeviceDataComparisonResultRequest : RequestBase
    {
        public GetDeviceDataComparisonResultRequest(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
