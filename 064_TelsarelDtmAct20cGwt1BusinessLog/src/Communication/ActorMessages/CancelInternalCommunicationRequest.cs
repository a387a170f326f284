/*
 * Message asking to cancel the pending communication request with this id.
 */
using System;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication.ActorMessages
{
  class CancelInternalCommunicationRequest
  {
    public CancelInternalCommunicationRequest(Guid requestId)
    {
      RequestId = requestId;
    }
    public Guid RequestId { get; }
  }
}
