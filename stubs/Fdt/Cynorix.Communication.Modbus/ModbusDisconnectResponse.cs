// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Communication;

namespace Cynorix.Communication.Modbus
{

    /// <summary>The answer to a Modbus disconnect.</summary>
    public class ModbusDisconnectResponse : DisconnectResponse
    {
        public ModbusDisconnectResponse(Guid communicationReference)
        {
            CommunicationReference = communicationReference;
        }
    }
}
