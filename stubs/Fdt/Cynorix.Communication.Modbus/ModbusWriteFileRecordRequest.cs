// Stand-in for Cynorix.Communication.Modbus.ModbusWriteFileRecordRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusWriteFileRecordRequest : ModbusTransactionRequest
    {
        public ModbusWriteFileRecordRequest()
        {
        }

        public ModbusWriteFileRecordRequest(FdtList<ModbusWriteFileSubRequest> writeFileSubRequests)
        {
            WriteFileSubRequests = writeFileSubRequests;
        }

        [DataMember]
        public FdtList<ModbusWriteFileSubRequest> WriteFileSubRequests { get; set; }

        public override byte FunctionCode => 21;
    }
}
