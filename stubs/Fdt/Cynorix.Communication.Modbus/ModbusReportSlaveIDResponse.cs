// Stand-in for Cynorix.Communication.Modbus.ModbusReportSlaveIDResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReportSlaveIDResponse : ModbusTransactionResponse
    {
        public ModbusReportSlaveIDResponse()
        {
        }

        public ModbusReportSlaveIDResponse(Guid communicationReference, byte[] data)
        {
            CommunicationReference = communicationReference;
            Data = data;
        }

        [DataMember]
        public byte[] Data { get; set; }

        public override byte FunctionCode => 17;
    }
}
