/*
 * Message asking to disconnect the connection named by the given communication reference.
 */
using System;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication.ActorMessages
{
  internal class InternalDisconnectRequest
  {
    public InternalDisconnectRequest(Guid communicationReference)
    {
      CommunicationReference = communicationReference;
    }
    public Guid CommunicationReference { get; }
  }
}
