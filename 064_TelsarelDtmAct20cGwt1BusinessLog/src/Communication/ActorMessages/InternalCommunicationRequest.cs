/*
 * Message carrying a batch of transaction requests and an id, the same kind of id that
 * CancelInternalCommunicationRequest holds.
 */
using Fdt;
using Cynorix.Communication;
using System;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication.ActorMessages
{
  class InternalCommunicationRequest
  {
    public InternalCommunicationRequest(FdtList<TransactionRequest> request, Guid requestId)
    {
      Request = request;
      RequestId = requestId;
    }
    public FdtList<TransactionRequest> Request { get; }
    public Guid RequestId { get; }
  }
}
