/*
 * Bundles what one loaded proxy needs, all fixed at construction: the logging service, an
 * interaction id source, the job handler that runs its calls, and the UI thread id. Each Create
 * method builds an interactor and passes this object to it, so every interactor made from one
 * instance shares the same job handler and logging. InteractionManager hands its single id
 * generator to every instance it builds, so ids from all its proxies come from one sequence.
 */
using System;
using System.Windows;
using Cynorix.InteractionManagement.Interactors;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Cynorix.InteractionManagement.InvocationThreads;
using Cynorix.InteractionManagement.Logging;

namespace Cynorix.InteractionManagement
{
    internal class InfrastructureService : IInfrastructureService
    {
        private readonly IInteractionIdGenerator _interactionIdGenerator;
        private readonly IInvokeJobHandler _jobHandler;
        private readonly ILoggingService _loggingService;

        internal InfrastructureService(ILoggingService loggingService, IInteractionIdGenerator interactionIdGenerator, IInvokeJobHandler jobHandler, int? uiThreadId)
        {
            _loggingService = loggingService;
            _interactionIdGenerator = interactionIdGenerator;
            _jobHandler = jobHandler;
            UserInterfaceThreadId = uiThreadId;
        }

        /// <summary>
        /// Each read draws a fresh value from the generator and advances it. Read it once per id
        /// you need; a second read returns a different number.
        /// </summary>
        public uint GenerateInteractionId
        {
            get { return _interactionIdGenerator.GenerateInteractionId; }
        }

        public ILoggingService Log
        {
            get { return _loggingService; }
        }

        public IInvokeJobHandler InvokeJobHandler
        {
            get { return _jobHandler; }
        }

        /// <summary>
        /// Null unless the manager's Initialize ran with true before this instance was built, and
        /// it never changes afterwards.
        /// </summary>
        public int? UserInterfaceThreadId { get; private set; }

        public IAsyncCallInteractor CreateAsyncCallInteractor(InteractorBase caller, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return new AsyncCallInteractor(this, caller, progress, callback, asyncState);
        }

        public IAsyncCallInteractor CreateAsyncCallInteractor<T>(InteractorBase caller, ProgressCallback<T> progress, AsyncCallback callback, object asyncState) where T : class
        {
            return new AsyncCallInteractor<T>(this, caller, progress, callback, asyncState);
        }

        public ISynchronousCallInteractor CreateSynchronousCallInteractor(InteractorBase caller)
        {
            return new SynchronousCallInteractor(this, caller);
        }

        /// <summary>
        /// These overloads build the interactor from an id and an interface name instead of from a
        /// calling interactor.
        /// </summary>
        public ISynchronousCallInteractor CreateSynchronousCallInteractor(uint interactorId, string interfaceName)
        {
            return new SynchronousCallInteractor(this, interactorId, interfaceName);
        }

        public IPropertyInteractor CreatePropertyInteractor(InteractorBase caller)
        {
            return new PropertyInteractor(this, caller);
        }

        public IPropertyInteractor CreatePropertyInteractor(uint interactorId, string interfaceName)
        {
            return new PropertyInteractor(this, interactorId, interfaceName);
        }

        public IEventInteractor CreateEventInteractor(InteractorBase caller)
        {
            return new EventInteractor(this, caller);
        }

        public IEventInteractor CreateEventInteractor(uint interactorId, string interfaceName)
        {
            return new EventInteractor(this, interactorId, interfaceName);
        }
    }
}
