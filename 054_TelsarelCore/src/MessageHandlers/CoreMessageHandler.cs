/*
 * Base class for topic-based handlers. Subclasses fill KnownMessageTypes with one handler per
 * topic, and HandleMessage sends each request to the entry whose topic Id matches.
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

        #region Constructor
        protected CoreMessageHandler()
        {
            KnownMessageTypes = new Dictionary<Topic, Func<ICoreRequestMessage, Task<ICoreResponseMessage>>>();
        }
        #endregion

        #region Public Methods
        public Dictionary<Topic, Func<ICoreRequestMessage, Task<ICoreResponseMessage>>> KnownMessageTypes
        {
            get;
        }

        /// <summary>
        /// Blocking on Result runs the requests one after another in input order. A request with no
        /// matching topic Id makes First throw InvalidOperationException, and ToList forces the
        /// whole batch to run before returning.
        /// </summary>
        public IEnumerable<ICoreResponseMessage> HandleMessage(IEnumerable<ICoreRequestMessage> requestMessages) => requestMessages.Select(
                r => KnownMessageTypes.First(k => k.Key.Id == r.Topic.Id).Value(r).Result)
                .ToList();
        #endregion
    }
}
