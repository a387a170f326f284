// Stand-in for Cynorix.Communication.Modbus.ModbusExceptionResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusExceptionResponse : ModbusTransactionResponse
    {
        public ModbusExceptionResponse()
        {
        }

        public ModbusExceptionResponse(Guid communicationReference, ModbusServiceEnum modbusService, byte modbusExceptionCode)
        {
            CommunicationReference = communicationReference;
            ModbusService = modbusService;
            ModbusExceptionCode = modbusExceptionCode;
        }

        [DataMember]
        public ModbusServiceEnum ModbusService { get; set; }

        [DataMember]
        public byte ModbusExceptionCode { get; set; }
        public ModbusExceptionResponse(byte functionCode, byte exceptionCode)
        {
            ExceptionFunctionCode = functionCode;
            ExceptionCode = exceptionCode;
        }

        public byte ExceptionFunctionCode { get; }

        public override byte FunctionCode => ExceptionFunctionCode;

        public byte ExceptionCode { get; }
    }
}
