/*
 * Gathers what an interactor draws on. Each Create method comes in two forms: one takes the
 * calling interactor, and the other takes an interactor id and an interface name.
 */
using System;
using Cynorix.InteractionManagement.Interactors;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Cynorix.InteractionManagement.InvocationThreads;
using Cynorix.InteractionManagement.Logging;

namespace Cynorix.InteractionManagement
{
    /// <summary>
    /// What an interactor needs from the interaction manager: ids, logging, the job handler that runs its
    /// callbacks, and the call interactors.
    /// </summary>
    internal interface IInfrastructureService
    {
        uint GenerateInteractionId { get; }

        ILoggingService Log { get; }

        IInvokeJobHandler InvokeJobHandler { get; }

        int? UserInterfaceThreadId { get; }

        IAsyncCallInteractor CreateAsyncCallInteractor(InteractorBase caller, ProgressCallback progress, AsyncCallback callback, object asyncState);

        /// <summary>
        /// The generic form carries a typed progress callback; its type argument must be a
        /// reference type.
        /// </summary>
        IAsyncCallInteractor CreateAsyncCallInteractor<T>(InteractorBase caller, ProgressCallback<T> progress, AsyncCallback callback, object asyncState) where T : class;

        ISynchronousCallInteractor CreateSynchronousCallInteractor(InteractorBase caller);

        ISynchronousCallInteractor CreateSynchronousCallInteractor(uint interactorId, string interfaceName);

        IPropertyInteractor CreatePropertyInteractor(InteractorBase caller);

        IPropertyInteractor CreatePropertyInteractor(uint interactorId, string interfaceName);

        IEventInteractor CreateEventInteractor(InteractorBase caller);

        IEventInteractor CreateEventInteractor(uint interactorId, string interfaceName);
    }
}
