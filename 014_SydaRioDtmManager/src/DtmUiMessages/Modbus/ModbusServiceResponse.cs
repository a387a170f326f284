namespace SydaRio.DtmManager.DtmUiMessages.Modbus
{
    using Cynorix.Communication.Modbus;
    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    /// <summary>
    /// Encapsulates a <see cref="ModbusTransactionResponse"/> modbus response for access through an IPC or WCF connection.  
    /// </summary>
    [DataContract]
    public class ModbusServiceResponse : DtmResponseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModbusServiceResponse"/> class.
        /// </summary>
        /// <param name="modbusTransactionResponse">Modbus transaction response.</param>
        public ModbusServiceResponse(ModbusTransactionResponse modbusTransactionResponse)
        {
            // The response is stored unchanged; a null response is accepted and serialized as
            // null.
            this.ModbusResponse = modbusTransactionResponse;
        }

        /// <summary>
        /// Gets the modbus transaction response to process.
        /// </summary>
        [DataMember]
        public ModbusTransactionResponse ModbusResponse { get; private set; }
    }
}
