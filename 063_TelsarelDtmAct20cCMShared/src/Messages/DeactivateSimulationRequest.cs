using SydaRio.DtmManager.DtmUiMessages;
using System;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    /// <summary>
    /// Asks to end simulation. It carries only its invoke id.
    /// </summary>
    public class DeactivateSimulationRequest : RequestBase
    {
        public DeactivateSimulationRequest(Guid invokeId) : base(invokeId)
        {
        }
    }
}
