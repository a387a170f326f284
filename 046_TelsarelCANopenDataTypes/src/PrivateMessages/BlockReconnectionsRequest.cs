using Cynorix.Dtm;
using System.Runtime.Serialization;

namespace Telsarel.CANopen.DataTypes.PrivateMessages
{
    /// <summary>
    /// Request for changing the blocking state of protocol reconnections.
    /// </summary>
    [DataContract]
    public class BlockReconnectionsRequest : DtmRequestMessage
    {
        /// <summary>
        /// Indicates whether to block any reconnections to the device till further notice.
        /// </summary>
        [DataMember]
        public bool IsBlocked { get; set; }
    }
}
