// Stand-in for Cynorix.Communication.Modbus.ModbusWriteMultipleRegistersResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusWriteMultipleRegistersResponse : ModbusTransactionResponse
    {
        public ModbusWriteMultipleRegistersResponse()
        {
        }

        public ModbusWriteMultipleRegistersResponse(Guid communicationReference)
        {
            CommunicationReference = communicationReference;
        }
        public override byte FunctionCode => 16;

        public ushort OutputAddress { get; set; }

        public ushort Quantity { get; set; }
    }
}
