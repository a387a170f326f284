// Stand-in for Cynorix.Communication.Modbus.ModbusDiagnosticsRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusDiagnosticsRequest : ModbusTransactionRequest
    {
        public ModbusDiagnosticsRequest()
        {
        }

        public ModbusDiagnosticsRequest(ushort diagnosticsSubFct, ushort[] diagnosticsData)
        {
            DiagnosticsSubFct = diagnosticsSubFct;
            DiagnosticsData = diagnosticsData;
        }

        [DataMember]
        public ushort DiagnosticsSubFct { get; set; }

        [DataMember]
        public ushort[] DiagnosticsData { get; set; }

        public override byte FunctionCode => 8;
    }
}
