// Stand-in for Cynorix.Communication.Modbus.ModbusReadHoldingRegistersResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadHoldingRegistersResponse : ModbusTransactionResponse
    {
        public ModbusReadHoldingRegistersResponse()
        {
        }

        public ModbusReadHoldingRegistersResponse(Guid communicationReference, ushort[] registerValues)
        {
            CommunicationReference = communicationReference;
            RegisterValues = registerValues;
        }

        [DataMember]
        public ushort[] RegisterValues { get; set; }
        public override byte FunctionCode => 3;
    }
}
