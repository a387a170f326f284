// Stand-in for Cynorix.Communication.Modbus.ModbusReadDiscreteInputsResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadDiscreteInputsResponse : ModbusTransactionResponse
    {
        public ModbusReadDiscreteInputsResponse()
        {
        }

        public ModbusReadDiscreteInputsResponse(Guid communicationReference, BitArray discreteInputsStatus)
        {
            CommunicationReference = communicationReference;
            DiscreteInputsStatus = discreteInputsStatus;
        }

        [DataMember]
        public BitArray DiscreteInputsStatus { get; set; }

        public override byte FunctionCode => 2;
    }
}
