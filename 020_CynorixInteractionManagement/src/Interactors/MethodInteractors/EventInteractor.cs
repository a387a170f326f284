/*
 * Turns an event raise into a logged job. Each EventInvoke overload checks its arguments and hands
 * them, with the current handlers, to Raise. Raise creates an event logger and queues a raise job
 * on the infrastructure's invoke job handler. Callers pass the event field's current value, so an
 * event with no subscribers produces neither a log entry nor a job.
 */
using System;
using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// Queues an event raise job on the job handler. Nothing is queued when the event has no handlers.
    /// </summary>
    internal class EventInteractor : InvokeInteractorBase, IEventInteractor
    {
        private readonly IInfrastructureService _infrastructureService;

        internal EventInteractor(IInfrastructureService infrastructureService, InteractorBase caller)
            : base(infrastructureService, caller)
        {
            _infrastructureService = infrastructureService;
        }

        /// <summary>
        /// Takes the interactor id and interface name directly instead of from an InteractorBase.
        /// </summary>
        internal EventInteractor(IInfrastructureService infrastructureService, uint interactorId, string interfaceName)
            : base(infrastructureService, interactorId, interfaceName)
        {
            _infrastructureService = infrastructureService;
        }

        public void EventInvoke(string eventName, Delegate eventHandlers)
        {
            Raise(eventName, eventHandlers);
        }

        public void EventInvoke<T1>(string eventName, Delegate eventHandlers, T1 arg1)
        {
            Raise(eventName, eventHandlers, CheckArgument(arg1));
        }

        public void EventInvoke<T1, T2>(string eventName, Delegate eventHandlers, T1 arg1, T2 arg2)
        {
            Raise(eventName, eventHandlers, CheckArgument(arg1), CheckArgument(arg2));
        }

        public void EventInvoke<T1, T2, T3>(string eventName, Delegate eventHandlers, T1 arg1, T2 arg2, T3 arg3)
        {
            Raise(eventName, eventHandlers, CheckArgument(arg1), CheckArgument(arg2), CheckArgument(arg3));
        }

        /// <summary>
        /// The params array collects the checked arguments into one array, and both the logger and
        /// the job receive that same array.
        /// </summary>
        private void Raise(string eventName, Delegate eventHandlers, params object[] arguments)
        {
            if (eventHandlers == null)
            {
                return;
            }

            IEventLogger eventLogger = _infrastructureService.Log.CreateEventLogger(InteractorId, InterfaceName, eventName, arguments);
            // GetInvocationList snapshots the subscribers as separate delegates, so handlers added
            // or removed after this call do not change the queued job.
            _infrastructureService.InvokeJobHandler.AddEventRaiseJob(eventLogger, eventHandlers.GetInvocationList(), arguments);
        }
    }
}
