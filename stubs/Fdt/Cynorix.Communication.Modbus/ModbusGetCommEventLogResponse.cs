// Stand-in for Cynorix.Communication.Modbus.ModbusGetCommEventLogResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusGetCommEventLogResponse : ModbusTransactionResponse
    {
        public ModbusGetCommEventLogResponse()
        {
        }

        public ModbusGetCommEventLogResponse(Guid communicationReference, ushort commStatus, ushort eventCount, ushort messageCount, byte[] events)
        {
            CommunicationReference = communicationReference;
            CommStatus = commStatus;
            EventCount = eventCount;
            MessageCount = messageCount;
            Events = events;
        }

        [DataMember]
        public ushort CommStatus { get; set; }

        [DataMember]
        public ushort EventCount { get; set; }

        [DataMember]
        public ushort MessageCount { get; set; }

        [DataMember]
        public byte[] Events { get; set; }

        public override byte FunctionCode => 12;
    }
}
