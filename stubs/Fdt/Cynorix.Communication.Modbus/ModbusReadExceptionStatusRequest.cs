// Stand-in for Cynorix.Communication.Modbus.ModbusReadExceptionStatusRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadExceptionStatusRequest : ModbusTransactionRequest
    {
        public ModbusReadExceptionStatusRequest()
        {
        }

        public override byte FunctionCode => 7;
    }
}
