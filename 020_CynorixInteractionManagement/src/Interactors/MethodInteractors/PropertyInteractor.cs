/*
 * Wraps the getter or setter lambda of a wrapped object's property in a begin, then
 * end-or-exception, log sequence. Interface-typed values crossing over are passed through
 * CheckArgument, which can turn them into interactors. The interactors call
 * CreatePropertyInteractor on every property access, as NetworkDataInteractor.ActiveProtocols
 * does.
 */
using Cynorix.InteractionManagement.Logging.LogEntries;
using System;
using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// Reads or writes a property of a wrapped object on the calling thread. An FDT object read is wrapped
    /// in an interactor; the access is logged when calls are logged.
    /// </summary>
    internal class PropertyInteractor : InvokeInteractorBase, IPropertyInteractor
    {
        /// <summary>
        /// Kept here because the base class keeps its own copy private.
        /// </summary>
        private readonly IInfrastructureService _infrastructureService;

        internal PropertyInteractor(IInfrastructureService infrastructureService, InteractorBase caller)
            : base(infrastructureService, caller)
        {
            _infrastructureService = infrastructureService;
        }

        internal PropertyInteractor(IInfrastructureService infrastructureService, uint interactorId, string interfaceName)
            : base(infrastructureService, interactorId, interfaceName)
        {
            _infrastructureService = infrastructureService;
        }

        public T PropertyGet<T>(string propertyName, Func<T> getter)
        {
            IPropertyLogger logger = _infrastructureService.Log.CreatePropertyLogger(InteractorId, InterfaceName);
            // A null logger means property access is not logged; methodEnder then stays null and
            // every log step below is skipped.
            IMethodEnder methodEnder = logger == null ? null : logger.BeginGet(propertyName);

            T value;
            try
            {
                value = getter();
            }
            catch (Exception exception)
            {
                if (methodEnder != null)
                {
                    methodEnder.ReportException(exception);
                }

                // Rethrows with its original stack after the log has recorded the exception; no
                // end entry is written.
                throw;
            }

            if (methodEnder != null)
            {
                // The raw value is logged; only the returned value is wrapped.
                methodEnder.EndMethod(value);
            }

            return CheckArgument(value);
        }

        public void PropertySet<T>(string propertyName, Action<T> setter, T value)
        {
            IPropertyLogger logger = _infrastructureService.Log.CreatePropertyLogger(InteractorId, InterfaceName);
            // The log records the value as given, before CheckArgument wraps it for the setter.
            IMethodEnder methodEnder = logger == null ? null : logger.BeginSet(propertyName, value);

            try
            {
                setter(CheckArgument(value));
            }
            catch (Exception exception)
            {
                if (methodEnder != null)
                {
                    methodEnder.ReportException(exception);
                }

                throw;
            }

            if (methodEnder != null)
            {
                methodEnder.EndMethod();
            }
        }
    }
}
