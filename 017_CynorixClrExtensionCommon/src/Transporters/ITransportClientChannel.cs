/*
 * Adds connecting to a server by its id, and disconnecting, to the transport channel.
 */
using Cynorix.ClrExtension.Common.Messages;

namespace Cynorix.ClrExtension.Common.Transporters
{
    internal interface ITransportClientChannel : ITransportChannel
    {
        void Connect(string serverId);

        void Disconnect();
    }
}
