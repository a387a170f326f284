// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Communication;

namespace Cynorix.Communication.Modbus
{

    /// <summary>Asks to close a Modbus connection.</summary>
    public class ModbusDisconnectRequest : DisconnectRequest
    {
        public ModbusDisconnectRequest(Guid communicationReference)
        {
            CommunicationReference = communicationReference;
        }
    }
}
