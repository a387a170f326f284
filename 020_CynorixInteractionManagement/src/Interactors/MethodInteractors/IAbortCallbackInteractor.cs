using Cynorix.Communication;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>Hands an abort message of a wrapped object on to the caller's abort callback.</summary>
    internal interface IAbortCallbackInteractor
    {
        void SignalAsyncAbort(AbortMessage abortMessage);
    }
}
