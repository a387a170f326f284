/*
 * Wraps the asynchronous Begin/End connection calls of ICommunicationProvider into single
 * synchronous calls.
 */
using System;

using SydaRio.DtmManager.Communication;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public static class CommunicationExtensionMethods
    {
        public static void CloseConnection(this ICommunicationProvider communicationProvider, Guid communicationReference)
        {
            // The callback is null, so the outcome is observed only through EndCloseConnection,
            // which receives the handle BeginCloseConnection returned.
            communicationProvider.EndCloseConnection(communicationProvider.BeginCloseConnection(communicationReference, null));
        }

        /// <summary>
        /// Passes null for both callback and state; the caller gets whatever Guid EndGetConnection
        /// yields for that call.
        /// </summary>
        public static Guid GetConnection(this ICommunicationProvider communicationProvider)
        {
            return communicationProvider.EndGetConnection(communicationProvider.BeginGetConnection(null, null));
        }

    }
}
