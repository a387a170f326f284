using System;
using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// Base of the interactors that carry one call (synchronous, property, event, asynchronous, callback)
    /// of an interactor, known by its id and interface name.
    /// </summary>
    internal abstract class InvokeInteractorBase
    {
        private readonly IInfrastructureService _infrastructureService;
        private readonly InteractorBase _caller;

        protected InvokeInteractorBase(IInfrastructureService infrastructureService, InteractorBase caller)
            : this(infrastructureService, caller.InteractorId, caller.InterfaceName)
        {
            _caller = caller;
        }

        protected InvokeInteractorBase(IInfrastructureService infrastructureService, uint interactorId, string interfaceName)
        {
            _infrastructureService = infrastructureService;
            InteractorId = interactorId;
            InterfaceName = interfaceName;
        }

        public uint InteractorId { get; private set; }

        public string InterfaceName { get; private set; }

        protected IAsyncMethodLogger GetAsyncMethodLogger()
        {
            return _infrastructureService.Log.CreateAsyncMethodLogger(InteractorId, InterfaceName);
        }

        /// <summary>
        /// An FDT object handed across (an argument given to the wrapped object, or a value it returns) is
        /// itself wrapped in an interactor, so that calls on it go through the interaction manager too.
        /// Other values pass unchanged.
        /// </summary>
        protected T CheckArgument<T>(T argument)
        {
            if (argument == null || !typeof(T).IsInterface || argument is InteractorBase)
            {
                return argument;
            }

            try
            {
                return (T)(object)InteractorFactory.CreateInteractor(argument, typeof(T), _infrastructureService, _caller);
            }
            catch (ArgumentException)
            {
                // No interactor exists for this interface (e.g. a collection interface): passed as is.
                return argument;
            }
        }
    }
}
