// Stand-in for Cynorix.Communication.Modbus.ModbusGetCommEventCounterResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusGetCommEventCounterResponse : ModbusTransactionResponse
    {
        public ModbusGetCommEventCounterResponse()
        {
        }

        public ModbusGetCommEventCounterResponse(Guid communicationReference, ushort commStatus, ushort eventCount)
        {
            CommunicationReference = communicationReference;
            CommStatus = commStatus;
            EventCount = eventCount;
        }

        [DataMember]
        public ushort CommStatus { get; set; }

        [DataMember]
        public ushort EventCount { get; set; }

        public override byte FunctionCode => 11;
    }
}
