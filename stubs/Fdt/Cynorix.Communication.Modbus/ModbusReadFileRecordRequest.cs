// Stand-in for Cynorix.Communication.Modbus.ModbusReadFileRecordRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadFileRecordRequest : ModbusTransactionRequest
    {
        public ModbusReadFileRecordRequest()
        {
        }

        public ModbusReadFileRecordRequest(FdtList<ModbusReadFileSubRequest> readFileSubRequests)
        {
            ReadFileSubRequests = readFileSubRequests;
        }

        [DataMember]
        public FdtList<ModbusReadFileSubRequest> ReadFileSubRequests { get; set; }

        public override byte FunctionCode => 20;
    }
}
