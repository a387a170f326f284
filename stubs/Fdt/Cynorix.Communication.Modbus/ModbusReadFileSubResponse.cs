// Stand-in for Cynorix.Communication.Modbus.ModbusReadFileSubResponse, a data item of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadFileSubResponse
    {
        public ModbusReadFileSubResponse()
        {
        }

        public ModbusReadFileSubResponse(ushort[] recordData)
        {
            RecordData = recordData;
        }

        [DataMember]
        public ushort[] RecordData { get; set; }
    }
}
