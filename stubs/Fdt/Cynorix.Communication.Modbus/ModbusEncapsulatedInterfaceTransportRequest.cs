// Stand-in for Cynorix.Communication.Modbus.ModbusEncapsulatedInterfaceTransportRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusEncapsulatedInterfaceTransportRequest : ModbusTransactionRequest
    {
        public ModbusEncapsulatedInterfaceTransportRequest()
        {
        }

        public ModbusEncapsulatedInterfaceTransportRequest(byte meiType, byte[] meiData)
        {
            MeiType = meiType;
            MeiData = meiData;
        }

        [DataMember]
        public byte MeiType { get; set; }

        [DataMember]
        public byte[] MeiData { get; set; }

        public override byte FunctionCode => 43;
    }
}
