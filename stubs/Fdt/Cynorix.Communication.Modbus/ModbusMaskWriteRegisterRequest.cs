// Stand-in for Cynorix.Communication.Modbus.ModbusMaskWriteRegisterRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusMaskWriteRegisterRequest : ModbusTransactionRequest
    {
        public ModbusMaskWriteRegisterRequest()
        {
        }

        public ModbusMaskWriteRegisterRequest(ushort referenceAddress, ushort andMask, ushort orMask)
        {
            ReferenceAddress = referenceAddress;
            AndMask = andMask;
            OrMask = orMask;
        }

        [DataMember]
        public ushort ReferenceAddress { get; set; }

        [DataMember]
        public ushort AndMask { get; set; }

        [DataMember]
        public ushort OrMask { get; set; }

        public override byte FunctionCode => 22;
    }
}
