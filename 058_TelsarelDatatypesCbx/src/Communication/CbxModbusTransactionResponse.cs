using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.Datatypes.Cbx.Communication
{
    /// <summary>
    /// Represents a "ModbusTRMSG" transaction response.
    /// </summary>
    [DataContract]
    public class CbxModbusTransactionResponse : TransactionResponse
    {
        /// <summary>
        /// Constructs a new CBX ModbusTMRSG transaction response.
        /// </summary>
        public CbxModbusTransactionResponse()
        {
        }

        /// <summary>
        /// Constructs a new CBX ModbusTRMSG transaction response with the 
        /// specified communication reference.
        /// </summary>
        /// <param name="communicationReference">The communication reference.</param>
        public CbxModbusTransactionResponse(Guid communicationReference)
        {
            // The reference should come from the request it answers. Data keeps the function code
            // at the front, so payload parsing starts after it.
            CommunicationReference = communicationReference;
        }

        /// <summary>
        /// Gets or sets the data received by the communciation module, including the ModbusTransactionResponse function code.
        /// </summary>
        [DataMember]
        public Byte[] Data { get; set; }
    }
}
