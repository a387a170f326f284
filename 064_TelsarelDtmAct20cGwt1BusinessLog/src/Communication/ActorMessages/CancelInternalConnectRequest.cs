/*
 * Message asking to cancel the pending connect request with this id.
 */
using System;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication.ActorMessages
{
  class CancelInternalConnectRequest
  {
    public CancelInternalConnectRequest(Guid requestId)
    {
      RequestId = requestId;
    }
    public Guid RequestId { get; }
  }
}
