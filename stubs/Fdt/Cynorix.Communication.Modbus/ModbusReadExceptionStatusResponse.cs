// Stand-in for Cynorix.Communication.Modbus.ModbusReadExceptionStatusResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadExceptionStatusResponse : ModbusTransactionResponse
    {
        public ModbusReadExceptionStatusResponse()
        {
        }

        public ModbusReadExceptionStatusResponse(Guid communicationReference, byte exceptionStatus)
        {
            CommunicationReference = communicationReference;
            ExceptionStatus = exceptionStatus;
        }

        [DataMember]
        public byte ExceptionStatus { get; set; }

        public override byte FunctionCode => 7;
    }
}
