// Stand-in for Cynorix.Communication.Modbus.ModbusReadHoldingRegistersRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadHoldingRegistersRequest : ModbusTransactionRequest
    {
        public ModbusReadHoldingRegistersRequest()
        {
        }

        public ModbusReadHoldingRegistersRequest(ushort startAddress, ushort quantity)
        {
            StartAddress = startAddress;
            Quantity = quantity;
        }

        [DataMember]
        public ushort StartAddress { get; set; }

        [DataMember]
        public ushort Quantity { get; set; }
        public override byte FunctionCode => 3;
    }
}
