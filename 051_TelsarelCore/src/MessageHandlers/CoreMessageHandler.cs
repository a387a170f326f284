/*
 * Abstract base that holds a topic-to-handler table, filled by subclass constructors. It
 * dispatches batches of requests through that table and blocks until each handler finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;

namespace Telsarel.Core.MessageHandlers
{
    public abstract class CoreMessageHandler : ICoreMessageHandler
    {
        protected CoreMessageHandler()
        {
            KnownMessageTypes = new Dictionary<Topic, Func<ICoreRequestMessage, Task<ICoreResponseMessage>>>();
        }

        public Dictionary<Topic, Func<ICoreRequestMessage, Task<ICoreResponseMessage>>> KnownMessageTypes { get; }

        /// <summary>
        /// Handles all known messages and returns the response of each processed message.
        /// </summary>
        public IEnumerable<ICoreResponseMessage> HandleMessage(IEnumerable<ICoreRequestMessage> requestMessages)
        {
            // Requests are matched by Topic.Id, and First throws if no handler is registered for a
            // request's topic. Each handler runs on the thread pool and .Result waits for it in
            // turn, so requests are processed one after another. A handler exception surfaces as
            // an AggregateException, and ToList forces all of this to happen before returning.
            return requestMessages
                .Select(r => new { Request = r, Handler = KnownMessageTypes.First(k => k.Key.Id == r.Topic.Id).Value })
                .Select(p => Task.Run(() => p.Handler(p.Request)).Result).ToList();
        }
    }
}
