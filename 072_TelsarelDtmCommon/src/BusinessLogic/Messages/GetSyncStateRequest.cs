/*
 * Request derived from RequestBase that adds no data and only hands the invoke Guid to the base
 * constructor.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System;
    using System.Runtime.Serialization;
    using SydaRio.DtmManager.DtmUiMessages;

    [DataContract]
    public class GetSyncStateRequest : RequestBase
    {
        public GetSyncStateRequest(Guid invokeId) : base(invokeId)
        {
        }
    }
}
