using System;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.Interfaces
{
    /// <summary>
    ///     Defines interface for CoreMessage.
    /// </summary>
    public interface ICoreRequestMessage
    {
        /// <summary>
        ///     Gets the request identifier.
        /// </summary>
        Guid RequestId { get; }

        /// <summary>
        ///     Gets the topic.
        /// </summary>
        Topic Topic { get; }

        /// <summary>
        ///     Gets the payload.
        /// </summary>
        object Payload { get; }

        /// <summary>
        ///     Gets the FunctionInvoke identifier.
        /// </summary>
        Guid? FunctionInvokeId { get; }
    }
}
