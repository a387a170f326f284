/*
 * Keeps the original AbortCallback on the caller side. InvokeCallback unwraps the AbortMessage
 * from its carrier with Get and runs that callback with it.
 */
using AppDomainExtension.Carriers.Parameter;
using Cynorix.Communication;

namespace AppDomainExtension.Carriers.AbortCallback
{
    internal class CallerAbortCallbackHolder : CallerHolderBase
    {
        private readonly Cynorix.Communication.AbortCallback _abortCallback;

        public CallerAbortCallbackHolder(
            Cynorix.Communication.AbortCallback abortCallback)
        {
            _abortCallback = abortCallback;
        }

        public void InvokeCallback(
            ParameterCarrier<AbortMessage> abortMessage)
        {
            _abortCallback(abortMessage.Get());
        }
    }
}
