// Stand-in for Cynorix.Communication.Modbus.ModbusReadCoilsResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadCoilsResponse : ModbusTransactionResponse
    {
        public ModbusReadCoilsResponse()
        {
        }

        public ModbusReadCoilsResponse(Guid communicationReference, BitArray multipleCoilValues)
        {
            CommunicationReference = communicationReference;
            MultipleCoilValues = multipleCoilValues;
        }

        [DataMember]
        public BitArray MultipleCoilValues { get; set; }

        public override byte FunctionCode => 1;
    }
}
