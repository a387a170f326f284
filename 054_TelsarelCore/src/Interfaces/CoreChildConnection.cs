/*
 * Holds the protocol address, abort callback and communication reference Guid of a child
 * connection, all set once in the constructor and exposed as read-only properties.
 */
using Cynorix.Communication;
using Cynorix.Dtm.Network;
using System;

namespace Telsarel.Core.Interfaces
{
    public class CoreChildConnection
    {
        public CoreChildConnection(ProtocolDeviceAddress address, AbortCallback abortCallback, Guid communicationReference)
        {
            Address = address;
            AbortCallback = abortCallback;
            CommunicationReference = communicationReference;
        }

        public ProtocolDeviceAddress Address { get; }
        public AbortCallback AbortCallback { get; }
        public Guid CommunicationReference { get; }
    }
}
