// Stand-in for Cynorix.Communication.Modbus.ModbusWriteFileRecordResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusWriteFileRecordResponse : ModbusTransactionResponse
    {
        public ModbusWriteFileRecordResponse()
        {
        }

        public ModbusWriteFileRecordResponse(Guid communicationReference)
        {
            CommunicationReference = communicationReference;
        }

        public override byte FunctionCode => 21;
    }
}
