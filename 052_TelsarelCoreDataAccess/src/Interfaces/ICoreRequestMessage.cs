/*
 * Request message contract: a request id, a topic, an untyped payload and a function invocation
 * id.
 */
using System;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.Interfaces
{
    public interface ICoreRequestMessage
    {
        Guid RequestId { get; }

        Topic Topic { get; }

        object Payload { get; }

        Guid FunctionInvokeId { get; }
    }
}
