/*
 * Declares a disposable channel that sends transporter messages and hands incoming requests and
 * responses to two separate callbacks.
 */
using Cynorix.ClrExtension.Common.Messages;
using System;

namespace Cynorix.ClrExtension.Common.Transporters
{
    internal interface ITransportChannel : IDisposable
    {
        void SendMessage(TransporterMessage message);

        void StartListening(Action<TransporterRequest> requestCallback, Action<TransporterResponse> responseCallback);
    }
}
