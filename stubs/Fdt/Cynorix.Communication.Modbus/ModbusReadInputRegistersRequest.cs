// Stand-in for Cynorix.Communication.Modbus.ModbusReadInputRegistersRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadInputRegistersRequest : ModbusTransactionRequest
    {
        public ModbusReadInputRegistersRequest()
        {
        }

        public ModbusReadInputRegistersRequest(ushort startAddress, ushort quantity)
        {
            StartAddress = startAddress;
            Quantity = quantity;
        }

        [DataMember]
        public ushort StartAddress { get; set; }

        [DataMember]
        public ushort Quantity { get; set; }
        public override byte FunctionCode => 4;
    }
}
