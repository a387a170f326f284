/*
 * Hands out an AbortCallback that wraps each AbortMessage in a parameter carrier and passes it to
 * the caller-side holder. Because that holder derives from MarshalByRefObject, the call can cross
 * application domains by reference, while the serializable carrier travels by value.
 */
using AppDomainExtension.Carriers.Parameter;
using Cynorix.Communication;

namespace AppDomainExtension.Carriers.AbortCallback
{
    internal class CalleAbortCallbackHolder : CalleHolderBase
    {
        private readonly CallerAbortCallbackHolder _callerCallback;

        public CalleAbortCallbackHolder(
            CallerAbortCallbackHolder callerCallback)
            : base(callerCallback)
        {
            _callerCallback = callerCallback;
        }

        private void InvokeDelegate(
            AbortMessage abortMessage)
        {
            _callerCallback.InvokeCallback(
                ParameterCarrierFactory.Create(abortMessage));
        }

        public Cynorix.Communication.AbortCallback GetAbortCallback()
        {
            return InvokeDelegate;
        }
    }
}
