/*
 * Reply message that either carries no exception, meaning success, or carries one, which
 * ThrowOnFailure throws.
 */
using System;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication.ActorMessages
{
  class Response
  {
    public Response()
    {
    }
    public Response(Exception exception)
    {
      Exception = exception;
    }

    public Exception Exception { get; }
    public void ThrowOnFailure()
    {
      if (Exception != null)
        throw Exception;
    }
  }
}
