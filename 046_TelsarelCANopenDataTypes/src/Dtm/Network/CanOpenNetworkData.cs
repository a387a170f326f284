using System.Runtime.Serialization;
using Cynorix.Dtm.Network;

namespace Telsarel.CANopen.DataTypes.Dtm.Network
{
    /// <summary>
    /// Represents the <see cref="NetworkData"/> for ProtocolIdString "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    [DataContract]
    public class CanOpenNetworkData : ProtocolNetworkData
    {
        /// <inheritdoc />
        protected override bool GetIsWritable()
        {
            // False means this network data is always reported as not writable.
            return false;
        }
    }
}
