// Stand-in for Cynorix.Communication.Modbus.ModbusWriteSingleRegisterResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusWriteSingleRegisterResponse : ModbusTransactionResponse
    {
        public ModbusWriteSingleRegisterResponse()
        {
        }

        public ModbusWriteSingleRegisterResponse(Guid communicationReference)
        {
            CommunicationReference = communicationReference;
        }
        public override byte FunctionCode => 6;

        public ushort OutputAddress { get; set; }

        public ushort SingleRegister { get; set; }
    }
}
