// Stand-in for Cynorix.Communication.Modbus.ModbusWriteSingleCoilRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusWriteSingleCoilRequest : ModbusTransactionRequest
    {
        public ModbusWriteSingleCoilRequest()
        {
        }

        public ModbusWriteSingleCoilRequest(ushort outputAddress, bool singleCoilValue)
        {
            OutputAddress = outputAddress;
            SingleCoilValue = singleCoilValue;
        }

        [DataMember]
        public ushort OutputAddress { get; set; }

        [DataMember]
        public bool SingleCoilValue { get; set; }

        public override byte FunctionCode => 5;
    }
}
