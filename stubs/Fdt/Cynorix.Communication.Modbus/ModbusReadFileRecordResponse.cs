// Stand-in for Cynorix.Communication.Modbus.ModbusReadFileRecordResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadFileRecordResponse : ModbusTransactionResponse
    {
        public ModbusReadFileRecordResponse()
        {
        }

        public ModbusReadFileRecordResponse(Guid communicationReference, FdtList<ModbusReadFileSubResponse> readFileSubResponses)
        {
            CommunicationReference = communicationReference;
            ReadFileSubResponses = readFileSubResponses;
        }

        [DataMember]
        public FdtList<ModbusReadFileSubResponse> ReadFileSubResponses { get; set; }

        public override byte FunctionCode => 20;
    }
}
