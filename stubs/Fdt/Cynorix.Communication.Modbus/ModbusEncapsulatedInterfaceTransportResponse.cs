// Stand-in for Cynorix.Communication.Modbus.ModbusEncapsulatedInterfaceTransportResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusEncapsulatedInterfaceTransportResponse : ModbusTransactionResponse
    {
        public ModbusEncapsulatedInterfaceTransportResponse()
        {
        }

        public ModbusEncapsulatedInterfaceTransportResponse(Guid communicationReference, byte meiType, byte[] meiData)
        {
            CommunicationReference = communicationReference;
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
