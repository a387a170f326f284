// Stand-in for Cynorix.Communication.Modbus.ModbusWriteSingleRegisterRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusWriteSingleRegisterRequest : ModbusTransactionRequest
    {
        public ModbusWriteSingleRegisterRequest()
        {
        }

        public ModbusWriteSingleRegisterRequest(ushort outputAddress, ushort singleRegister)
        {
            OutputAddress = outputAddress;
            SingleRegister = singleRegister;
        }

        [DataMember]
        public ushort OutputAddress { get; set; }

        [DataMember]
        public ushort SingleRegister { get; set; }
        public override byte FunctionCode => 6;
    }
}
