/*
 * Extends the base child connection with the state a Modbus TCP child needs: the TcpClient it
 * talks through and a transaction identifier that starts at zero.
 */
using Cynorix.Communication;
using Cynorix.Dtm.Network;
using System;
using Telsarel.Core.Interfaces;

namespace Telsarel.Core.Implementations
{
    public class CoreModbusTcpChildConnection : CoreChildConnection
    {
        public CoreModbusTcpChildConnection(ProtocolDeviceAddress address, AbortCallback abortCallback, Guid communicationReference, System.Net.Sockets.TcpClient tcpClientInstance) : base(address, abortCallback, communicationReference)
        {
            TcpClientInstance = tcpClientInstance;
            TransactionIdentifier = 0;
        }

        /// <summary>
        /// As a ushort, it ranges from 0 to 65535.
        /// </summary>
        public ushort TransactionIdentifier { get; set; }
        public System.Net.Sockets.TcpClient TcpClientInstance { get; set; }
    }
}
