/*
 * Wraps a Modbus transaction request in a data-contract UI request; the invoke ID is handed to
 * RequestBase, and ModbusRequest is the only member this class adds.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Communication.Modbus;

namespace SydaRio.DtmManager.DtmUiMessages.Modbus
{
    [DataContract]
    public class ModbusServiceRequest : RequestBase
    {
        public ModbusServiceRequest(Guid invokeId, ModbusTransactionRequest modbusTransactionRequest)
            : base(invokeId)
        {
            ModbusRequest = modbusTransactionRequest;
        }

        [DataMember]
        public ModbusTransactionRequest ModbusRequest { get; private set; }
    }
}
