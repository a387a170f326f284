// Stand-in for Cynorix.Communication.Modbus.ModbusReadFiFoQueueResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadFiFoQueueResponse : ModbusTransactionResponse
    {
        public ModbusReadFiFoQueueResponse()
        {
        }

        public ModbusReadFiFoQueueResponse(Guid communicationReference, ushort[] fifoRegisterValues)
        {
            CommunicationReference = communicationReference;
            FifoRegisterValues = fifoRegisterValues;
        }

        [DataMember]
        public ushort[] FifoRegisterValues { get; set; }

        public override byte FunctionCode => 24;
    }
}
