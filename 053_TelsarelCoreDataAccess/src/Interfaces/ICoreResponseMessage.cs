using System;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.Interfaces
{
    /// <summary>
    ///     Defines interface for CoreMessage.
    /// </summary>
    public interface ICoreResponseMessage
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
        ///     Gets the error.
        /// </summary>
        string Error { get; }
    }
}
