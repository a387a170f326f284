/*
 * Runs a wrapped method through one private Invoke. Invoke logs the start with the method name and
 * arguments, runs the method, and then logs its result or a plain end; on an exception it logs
 * that and rethrows. Each public overload first passes every argument through CheckArgument, so
 * both the log and the wrapped method see interactors for FDT objects. The Func forms then pass
 * the result through CheckArgument as well. Void methods are turned into a Func<object> returning
 * null, so one Invoke serves both kinds.
 */
using Cynorix.InteractionManagement.Logging.LogEntries;
using System;
using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// Runs a synchronous method of a wrapped object on the calling thread. FDT objects handed in are
    /// wrapped in interactors, and so is an FDT object returned; the call is logged when calls are logged.
    /// </summary>
    internal class SynchronousCallInteractor : InvokeInteractorBase, ISynchronousCallInteractor
    {
        /// <summary>
        /// Duplicates the infrastructure service because the base class field is private; Invoke
        /// needs it to get the logger.
        /// </summary>
        private readonly IInfrastructureService _infrastructureService;

        internal SynchronousCallInteractor(IInfrastructureService infrastructureService, InteractorBase caller)
            : base(infrastructureService, caller)
        {
            _infrastructureService = infrastructureService;
        }

        internal SynchronousCallInteractor(IInfrastructureService infrastructureService, uint interactorId, string interfaceName)
            : base(infrastructureService, interactorId, interfaceName)
        {
            _infrastructureService = infrastructureService;
        }

        public void MethodCall(Action method)
        {
            // The method delegate is passed only for its name; the lambda does the call, and
            // hasResult false makes the log end without a result.
            Invoke<object>(method, () => { method(); return null; }, false);
        }

        public TResult MethodCall<TResult>(Func<TResult> method)
        {
            // The result is wrapped after Invoke returns, so the log shows the object the wrapped
            // method returned, not its interactor.
            return CheckArgument(Invoke(method, () => method(), true));
        }

        public void MethodCall<T1>(Action<T1> method, T1 arg1)
        {
            // Arguments are replaced before the lambda is built, so the wrapped method and the log
            // both receive the checked value.
            arg1 = CheckArgument(arg1);
            Invoke<object>(method, () => { method(arg1); return null; }, false, arg1);
        }

        public TResult MethodCall<T1, TResult>(Func<T1, TResult> method, T1 arg1)
        {
            arg1 = CheckArgument(arg1);
            // Example, GetAddressInfo(protocolId) from NetworkDataInteractor: Guid is not an
            // interface type, so CheckArgument returns it unchanged; the log records
            // GetAddressInfo with that Guid, and the AddressInfo result is wrapped only if
            // AddressInfo is an interface type.
            return CheckArgument(Invoke(method, () => method(arg1), true, arg1));
        }

        public void MethodCall<T1, T2>(Action<T1, T2> method, T1 arg1, T2 arg2)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            Invoke<object>(method, () => { method(arg1, arg2); return null; }, false, arg1, arg2);
        }

        public TResult MethodCall<T1, T2, TResult>(Func<T1, T2, TResult> method, T1 arg1, T2 arg2)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            return CheckArgument(Invoke(method, () => method(arg1, arg2), true, arg1, arg2));
        }

        public void MethodCall<T1, T2, T3>(Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            Invoke<object>(method, () => { method(arg1, arg2, arg3); return null; }, false, arg1, arg2, arg3);
        }

        public TResult MethodCall<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> method, T1 arg1, T2 arg2, T3 arg3)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            return CheckArgument(Invoke(method, () => method(arg1, arg2, arg3), true, arg1, arg2, arg3));
        }

        public void MethodCall<T1, T2, T3, T4>(Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            arg4 = CheckArgument(arg4);
            Invoke<object>(method, () => { method(arg1, arg2, arg3, arg4); return null; }, false, arg1, arg2, arg3, arg4);
        }

        public TResult MethodCall<T1, T2, T3, T4, TResult>(Func<T1, T2, T3, T4, TResult> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            arg4 = CheckArgument(arg4);
            return CheckArgument(Invoke(method, () => method(arg1, arg2, arg3, arg4), true, arg1, arg2, arg3, arg4));
        }

        public void MethodCall<T1, T2, T3, T4, T5>(Action<T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            arg4 = CheckArgument(arg4);
            arg5 = CheckArgument(arg5);
            Invoke<object>(method, () => { method(arg1, arg2, arg3, arg4, arg5); return null; }, false, arg1, arg2, arg3, arg4, arg5);
        }

        public TResult MethodCall<T1, T2, T3, T4, T5, TResult>(Func<T1, T2, T3, T4, T5, TResult> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            arg4 = CheckArgument(arg4);
            arg5 = CheckArgument(arg5);
            return CheckArgument(Invoke(method, () => method(arg1, arg2, arg3, arg4, arg5), true, arg1, arg2, arg3, arg4, arg5));
        }

        /// <summary>
        /// The arguments arrive as an object array only for logging; call already holds them. With
        /// no arguments it is an empty array.
        /// </summary>
        private TResult Invoke<TResult>(Delegate method, Func<TResult> call, bool hasResult, params object[] arguments)
        {
            IMethodLogger logger = _infrastructureService.Log.CreateMethodLogger(InteractorId, InterfaceName);
            // method.Method.Name gives the target method's name, such as SetNetworkData when a
            // method group was passed.
            IMethodEnder methodEnder = logger == null ? null : logger.BeginMethod(method.Method.Name, arguments);

            TResult result;
            try
            {
                result = call();
            }
            catch (Exception exception)
            {
                if (methodEnder != null)
                {
                    methodEnder.ReportException(exception);
                }

                // throw; keeps the original stack trace; nothing is returned and no end entry is
                // written.
                throw;
            }

            if (methodEnder != null)
            {
                // hasResult separates a real result from the null placeholder of void calls, which
                // must not be logged as a returned null.
                if (hasResult)
                {
                    methodEnder.EndMethod(result);
                }
                else
                {
                    methodEnder.EndMethod();
                }
            }

            return result;
        }
    }
}
