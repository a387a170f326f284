/*
 * Serializable UI request that carries only the invoke id passed to RequestBase.
 */
using System;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    [DataContract]
    public class InitObserveUiRequest
        : SydaRio.DtmManager.DtmUiMessages.RequestBase
    {
        public InitObserveUiRequest(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
