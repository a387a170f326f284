/*
 * Serializable UI request that carries only the invoke id passed to RequestBase.
 */
using SydaRio.DtmManager.DtmUiMessages;
using System;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    [DataContract]
    public class SimulationInitRequest
        : RequestBase
    {
        public SimulationInitRequest(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
