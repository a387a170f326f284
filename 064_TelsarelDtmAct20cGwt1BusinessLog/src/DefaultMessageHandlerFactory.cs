/*
 * Supplies no UI message handlers: every request, whatever its function id, fails with an
 * ArgumentException naming that id.
 */
using System;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    internal class DefaultMessageHandlerFactory : IUiMessageHandlerFactory
    {
        public IUiMessageHandler CreateUiMessageHandler(int functionId, Guid invokeId)
        {
            throw new ArgumentException($"Message handler for user interface function (id={functionId}) is not implemented.", nameof(functionId));
        }
    }
}
