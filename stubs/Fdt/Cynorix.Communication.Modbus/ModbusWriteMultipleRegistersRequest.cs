// Stand-in for Cynorix.Communication.Modbus.ModbusWriteMultipleRegistersRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusWriteMultipleRegistersRequest : ModbusTransactionRequest
    {
        public ModbusWriteMultipleRegistersRequest()
        {
        }

        public ModbusWriteMultipleRegistersRequest(ushort outputAddress, ushort[] registerValues)
        {
            OutputAddress = outputAddress;
            RegisterValues = registerValues;
        }

        [DataMember]
        public ushort OutputAddress { get; set; }

        [DataMember]
        public ushort[] RegisterValues { get; set; }
        public override byte FunctionCode => 16;
    }
}
