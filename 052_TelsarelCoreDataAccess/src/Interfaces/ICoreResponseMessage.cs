/*
 * Response message contract: a request id, a topic, an untyped payload and an error string.
 */
using System;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.Interfaces
{
    public interface ICoreResponseMessage
    {
        Guid RequestId { get; }

        Topic Topic { get; }

        object Payload { get; }

        string Error { get; }
    }
}
