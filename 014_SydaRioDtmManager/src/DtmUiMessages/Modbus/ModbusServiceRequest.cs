namespace SydaRio.DtmManager.DtmUiMessages.Modbus
{
    using System;
    using System.Runtime.Serialization;
    using Cynorix.Communication.Modbus;
    using Cynorix.Dtm;

    /// <summary>
    /// Encapsulates a <see cref="ModbusTransactionRequest"/> modbus request for access through an IPC or WCF connection.  
    /// </summary>
    [DataContract]
    public class ModbusServiceRequest : RequestBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModbusServiceRequest"/> class.
        /// </summary>
        /// <param name="invokeId">Unique identifier for the request instance.</param>
        /// <param name="modbusTransactionRequest">Modbus transaction request.</param>
        public ModbusServiceRequest(Guid invokeId, ModbusTransactionRequest modbusTransactionRequest) : base(invokeId)
        {
            // The request is held as given, with no null check, and goes out as the single data
            // member beside what the base type carries.
            this.ModbusRequest = modbusTransactionRequest;
        }

        /// <summary>
        /// Gets the modbus transaction request to process.
        /// </summary>
        [DataMember]
        public ModbusTransactionRequest ModbusRequest { get; private set; }
    }
}
