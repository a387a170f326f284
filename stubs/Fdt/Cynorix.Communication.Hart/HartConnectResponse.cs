// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Dtm.Network.Hart;

namespace Cynorix.Communication.Hart
{

    /// <summary>The answer to a HART connect.</summary>
    public class HartConnectResponse : ConnectResponse
    {
        public HartConnectResponse(Guid communicationReference, int preambleCount, bool isConnected, HartDeviceAddress address)
        {
            CommunicationReference = communicationReference;
            PreambleCount = preambleCount;
            IsConnected = isConnected;
            Address = address;
        }

        public int PreambleCount { get; }

        public bool IsConnected { get; }

        public HartDeviceAddress Address { get; }
    }
}
