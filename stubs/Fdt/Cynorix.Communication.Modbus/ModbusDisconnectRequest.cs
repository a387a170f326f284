// Stand-in for Cynorix.Communication.Modbus.ModbusDisconnectRequest, the FDT 2 Modbus annex's disconnect request (only what the parts call).
using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusDisconnectRequest : DisconnectRequest
    {
        public ModbusDisconnectRequest(Guid communicationReference)
        {
            CommunicationReference = communicationReference;
        }
    }
}
