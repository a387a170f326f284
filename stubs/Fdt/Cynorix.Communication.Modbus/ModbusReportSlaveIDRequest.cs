// Stand-in for Cynorix.Communication.Modbus.ModbusReportSlaveIDRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReportSlaveIDRequest : ModbusTransactionRequest
    {
        public ModbusReportSlaveIDRequest()
        {
        }

        public override byte FunctionCode => 17;
    }
}
