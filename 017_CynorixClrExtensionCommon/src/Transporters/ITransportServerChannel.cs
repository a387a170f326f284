using System;
using Cynorix.ClrExtension.Common.Messages;

namespace Cynorix.ClrExtension.Common.Transporters
{
    /// <summary>
    /// Server side of a transport link. It hands out a server id that a client passes to Connect,
    /// and it raises ClientDisconnected when that client goes away.
    /// </summary>
    internal interface ITransportServerChannel : ITransportChannel
    {
        /// <summary>
        /// Starts this transfer channel.
        /// </summary>
        /// <returns>the server id allowing the client to connect, e.g. the named pipe name.</returns>
        string Start();

        /// <summary>
        /// Starts this transfer channel with a preset server id.
        /// </summary>
        /// <param name="presetServerId">the server id allowing the client to connect, e.g. the named pipe name.</param>
        void Start(string presetServerId);

        /// <summary>
        /// Shutdown of the transfer chanel.
        /// </summary>
        void Shutdown();


        /// <summary>
        /// Triggered as soon as a connected client disconnects
        /// </summary>
        event Action ClientDisconnected;
    }
}
