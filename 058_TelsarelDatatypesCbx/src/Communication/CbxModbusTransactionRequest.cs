using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.Datatypes.Cbx.Communication
{
    /// <summary>
    /// Represents a "ModbusTRMSG" transaction request. This type is used as the 
    /// Parameter in a call to the RequestTransaction method of IRequestTransactionHost.
    /// </summary>
    [DataContract]
    public class CbxModbusTransactionRequest : TransactionRequest
    {
        /// <summary>
        /// Gets or sets the data to be sent in the body of the ModbusTRMSG command.
        /// </summary>
        [DataMember]
        public Byte[] Data { get; set; }
        /// <summary>
        /// Gets or sets the optional CBX_TIMEOUT value to use for waiting for a response.
        /// </summary>
        [DataMember]
        public uint? Timeout { get; set; }
    }
}
