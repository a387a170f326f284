/*
 * Declares synchronous call overloads in pairs for zero to five arguments: an Action form for
 * methods without a result, and a Func form whose last type parameter is the result.
 */
using System;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// Runs a synchronous method of a wrapped object on the calling thread and logs it.
    /// </summary>
    internal interface ISynchronousCallInteractor
    {
        /// <summary>
        /// Callers pass the wrapped method itself, such as WrappedObject.SetNetworkData, and its
        /// arguments separately, so the implementation can log the method name and arguments before
        /// calling it.
        /// </summary>
        void MethodCall(Action method);

        TResult MethodCall<TResult>(Func<TResult> method);

        void MethodCall<T1>(Action<T1> method, T1 arg1);

        TResult MethodCall<T1, TResult>(Func<T1, TResult> method, T1 arg1);

        void MethodCall<T1, T2>(Action<T1, T2> method, T1 arg1, T2 arg2);

        TResult MethodCall<T1, T2, TResult>(Func<T1, T2, TResult> method, T1 arg1, T2 arg2);

        void MethodCall<T1, T2, T3>(Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3);

        TResult MethodCall<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> method, T1 arg1, T2 arg2, T3 arg3);

        void MethodCall<T1, T2, T3, T4>(Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4);

        TResult MethodCall<T1, T2, T3, T4, TResult>(Func<T1, T2, T3, T4, TResult> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4);

        void MethodCall<T1, T2, T3, T4, T5>(Action<T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);

        TResult MethodCall<T1, T2, T3, T4, T5, TResult>(Func<T1, T2, T3, T4, T5, TResult> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);
    }
}
