/*
 * Request that carries only its invoke id, passed on to RequestBase, and asks for the current
 * SyncState.
 */
using System;
using System.Runtime.Serialization;

using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class GetSyncStateRequest : RequestBase
    {
        public GetSyncStateRequest(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
