using Cynorix.Dtm;
using System.Runtime.Serialization;

namespace Telsarel.CANopen.DataTypes.PrivateMessages
{
    /// <summary>
    /// Response to change the blocking state of protocol reconnections.
    /// </summary>
    [DataContract]
    public class BlockReconnectionsResponse : DtmResponseMessage
    {
    }
}
