using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.Interfaces
{
    /// <summary>
    ///     Defines interface for handling CoreRequest messages inside DTM.
    /// </summary>
    public interface ICoreMessageHandler
    {
        /// <summary>
        ///     Gets the known message types.
        /// </summary>
        Dictionary<Topic, Func<ICoreRequestMessage, Task<ICoreResponseMessage>>> KnownMessageTypes { get; }

        /// <summary>
        ///     Handles the message.
        /// </summary>
        /// <param name="requestMessages">The requestMessages.</param>
        IEnumerable<ICoreResponseMessage> HandleMessage(IEnumerable<ICoreRequestMessage> requestMessages);
    }
}
