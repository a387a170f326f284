// Stand-in for Cynorix.Communication.Modbus.ModbusWriteMultipleCoilsRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusWriteMultipleCoilsRequest : ModbusTransactionRequest
    {
        public ModbusWriteMultipleCoilsRequest()
        {
        }

        public ModbusWriteMultipleCoilsRequest(ushort outputAddress, BitArray multipleCoilValues)
        {
            OutputAddress = outputAddress;
            MultipleCoilValues = multipleCoilValues;
        }

        [DataMember]
        public ushort OutputAddress { get; set; }

        [DataMember]
        public BitArray MultipleCoilValues { get; set; }

        public override byte FunctionCode => 15;
    }
}
