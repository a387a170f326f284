// Stand-in for Cynorix.Communication.Modbus.ModbusReadWriteRegistersResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadWriteRegistersResponse : ModbusTransactionResponse
    {
        public ModbusReadWriteRegistersResponse()
        {
        }

        public ModbusReadWriteRegistersResponse(Guid communicationReference, ushort[] readRegisterValues)
        {
            CommunicationReference = communicationReference;
            ReadRegisterValues = readRegisterValues;
        }

        [DataMember]
        public ushort[] ReadRegisterValues { get; set; }

        public override byte FunctionCode => 23;
    }
}
