// Stand-in for Cynorix.Communication.Modbus.ModbusReadWriteRegistersRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    /// <summary>
    /// Request under function code 23 carrying a read range, plus a start address and the values to
    /// write.
    /// </summary>
    [DataContract]
    public class ModbusReadWriteRegistersRequest : ModbusTransactionRequest
    {
        public ModbusReadWriteRegistersRequest()
        {
        }

        public ModbusReadWriteRegistersRequest(ushort readStartAddress, ushort readQuantity, ushort writeStartAddress, ushort[] writeRegisterValues)
        {
            ReadStartAddress = readStartAddress;
            ReadQuantity = readQuantity;
            WriteStartAddress = writeStartAddress;
            WriteRegisterValues = writeRegisterValues;
        }

        [DataMember]
        public ushort ReadStartAddress { get; set; }

        [DataMember]
        public ushort ReadQuantity { get; set; }

        [DataMember]
        public ushort WriteStartAddress { get; set; }

        [DataMember]
        public ushort[] WriteRegisterValues { get; set; }

        public override byte FunctionCode => 23;
    }
}
