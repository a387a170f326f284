// Stand-in for Cynorix.Communication.Modbus.ModbusReadFiFoQueueRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadFiFoQueueRequest : ModbusTransactionRequest
    {
        public ModbusReadFiFoQueueRequest()
        {
        }

        public ModbusReadFiFoQueueRequest(ushort fifoPointerAddress)
        {
            FifoPointerAddress = fifoPointerAddress;
        }

        [DataMember]
        public ushort FifoPointerAddress { get; set; }

        public override byte FunctionCode => 24;
    }
}
