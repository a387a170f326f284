// Stand-in for Cynorix.Communication.Modbus.ModbusMaskWriteRegisterResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusMaskWriteRegisterResponse : ModbusTransactionResponse
    {
        public ModbusMaskWriteRegisterResponse()
        {
        }

        public ModbusMaskWriteRegisterResponse(Guid communicationReference)
        {
            CommunicationReference = communicationReference;
        }

        public override byte FunctionCode => 22;
    }
}
