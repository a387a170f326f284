// Stand-in for Cynorix.Communication.ConnectResponse, the FDT 2 standard's answer to a connect request.
using System;

namespace Cynorix.Communication
{
    public class ConnectResponse
    {
        public Guid CommunicationReference { get; set; }
    }
}
