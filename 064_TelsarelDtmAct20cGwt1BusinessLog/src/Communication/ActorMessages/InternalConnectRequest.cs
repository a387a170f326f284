/*
 * Message asking for a connection, holding an abort callback and an id of the kind
 * CancelInternalConnectRequest holds.
 */
using Cynorix.Communication;
using System;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication.ActorMessages
{
  class InternalConnectRequest
  {
    public InternalConnectRequest(AbortCallback abortCallback, Guid requestId)
    {
      AbortCallback = abortCallback;
      RequestId = requestId;
    }
    public AbortCallback AbortCallback { get; }
    public Guid RequestId { get; }
  }
}
