/*
 * Wraps a Modbus transaction response in a data-contract DTM response message; ModbusResponse is
 * the only member this class adds to the contract.
 */
using System.Runtime.Serialization;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;

namespace SydaRio.DtmManager.DtmUiMessages.Modbus
{
    [DataContract]
    public class ModbusServiceResponse : DtmResponseMessage
    {
        public ModbusServiceResponse(ModbusTransactionResponse modbusTransactionResponse)
        {
            ModbusResponse = modbusTransactionResponse;
        }

        [DataMember]
        public ModbusTransactionResponse ModbusResponse { get; private set; }
    }
}
