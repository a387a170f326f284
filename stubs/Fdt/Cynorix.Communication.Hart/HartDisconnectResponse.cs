// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Cynorix.Communication.Hart
{

    /// <summary>The answer to a HART disconnect.</summary>
    public class HartDisconnectResponse : DisconnectResponse
    {
        public HartDisconnectResponse(Guid communicationReference)
        {
            CommunicationReference = communicationReference;
        }
    }
}
