// Stand-in for Cynorix.Communication.Modbus.ModbusDiagnosticsResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusDiagnosticsResponse : ModbusTransactionResponse
    {
        public ModbusDiagnosticsResponse()
        {
        }

        public ModbusDiagnosticsResponse(Guid communicationReference, ushort diagnosticsSubFct, ushort[] diagnosticsData)
        {
            CommunicationReference = communicationReference;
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
