using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.Datatypes.Cbx.Communication
{
    /// <summary>
    /// Represents a general transaction used to pass any FDT message to a protocol communication module. This type is used as the 
    /// Parameter in a call to the RequestTransaction method of IRequestTransactionHost.
    /// </summary>
    [DataContract]
    public class CbxTransactionRequest : TransactionRequest
    {
        /// <summary>
        /// Gets or sets the response length. When using CBX_PDAT &lt; 20, the
        /// response length is required to indicate the total expected response length.
        /// In this case, CBX will respond with multiple CBX_DAT telegrams. In order
        /// for the DTM to be notified of the response data, they will be packed into one
        /// or many responses.
        /// </summary>
        [DataMember]
        public uint? ResponseLength { get; set; }

        /// <summary>
        /// Gets or sets the timeout used waiting for communication responses. Default is 1000ms.
        /// </summary>
        [DataMember]
        public uint Timeout { get; set; }

        /// <summary>
        /// Gets or sets the data to be sent as an FDT CBX message. See the FDT Specification or CBX documentation for details.  
        /// </summary>
        [DataMember]
        public String Data { get; set; }
    }
}
