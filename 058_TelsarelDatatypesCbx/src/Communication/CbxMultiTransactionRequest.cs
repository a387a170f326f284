using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.Datatypes.Cbx.Communication
{
    /// <summary>
    /// Represents a "multimessage" request. This type is used as the Parameter
    /// in a call to the RequestTransaction method of IRequestTransactionHost.
    /// </summary>
    [DataContract]
    public class CbxMultiTransactionRequest : TransactionRequest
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
        /// Gets or sets the data to be sent as a sequence of CBX telegrams (i.e. CBX_PDAT). If
        /// ResponseLength is provided, then the last string in the array should contain telegram headers
        /// that do not bring back a response from the device. For example, CK. When ResponseLength is 
        /// provided, then the response length is an aggregate response of all telegram lengths. 
        /// In other words, for the data { "RS0", "RD0,p,2", "CK"}, and the ResponseLength = 4,
        /// the first response will contain 2 bytes of data, and the second response 1 byte of data.
        /// Even though, CK has a telegram length of 1, the response will be empty, and should not
        /// be used to add telegram lengths. Therefore, for multi-command telegrams, you must 
        /// specify the actual length of the response, e.g. 3.
        /// </summary>
        [DataMember]
        public String[] Data { get; set; }
    }
}
