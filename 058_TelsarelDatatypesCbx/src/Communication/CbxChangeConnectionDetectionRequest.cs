using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.Datatypes.Cbx.Communication
{
    /// <summary>
    /// Represents a "ChangeConnectionDetection" transaction request. This is used as the Parameter
    /// in a call to the RequestTransaction method of IRequestTransactionHost.
    /// </summary>
    [DataContract]
    public class CbxChangeConnectionDetectionRequest : TransactionRequest
    {
        /// <summary>
        /// Optional: Gets or sets the data associated with the transaction request. This data will be converted to bytes and transmitted
        /// via CBX_PDAT. If specified, CBX will automatically pad the the message with spaces at the end to make the message at least 20 bytes.
        /// </summary>
        [DataMember]
        public string Data { get; set; }
    }
}
