// Stand-in for Cynorix.Communication.Modbus.ModbusDisconnectResponse, the FDT 2 Modbus annex's disconnect response (only what the parts call).
using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusDisconnectResponse : DisconnectResponse
    {
        public ModbusDisconnectResponse(Guid communicationReference)
        {
            CommunicationReference = communicationReference;
        }
    }
}
