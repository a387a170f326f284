/*
 * Declares the per-call object behind the Begin, End and Cancel methods of the interactors. A
 * Begin method gets it from the infrastructure service, calls one BeginXyz overload with the
 * wrapped object's Begin method, and returns it to the caller as the IAsyncResult. The caller
 * hands it back to End or Cancel, where CheckAsyncResult recovers it. EndXyz or CancelXyz then
 * runs the wrapped method, and after EndXyz the interactor is disposed.
 */
using System;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// One asynchronous call on a wrapped object. It is the IAsyncResult the caller gets from a Begin method;
    /// the wrapped object's callback and progress reports are queued on the job handler and reach the caller
    /// from its dispatch thread.
    /// </summary>
    internal interface IAsyncCallInteractor : IAsyncResult, IDisposable
    {
        /// <summary>
        /// The overloads differ only in the shape of the wrapped Begin method: its own arguments
        /// (up to ten), then any progress, abort or subscription callback, then the AsyncCallback
        /// and state, which are given here as well.
        /// </summary>
        void BeginXyzA(BeginMethodA beginMethod, AsyncCallback callback, Object asyncState);

        void BeginXyzA<T1>(BeginMethodA<T1> beginMethod, T1 arg1, AsyncCallback callback, Object asyncState);

        void BeginXyzA<T1, T2>(BeginMethodA<T1, T2> beginMethod, T1 arg1, T2 arg2, AsyncCallback callback, Object asyncState);

        void BeginXyzA<T1, T2, T3>(BeginMethodA<T1, T2, T3> beginMethod, T1 arg1, T2 arg2, T3 arg3, AsyncCallback callback, Object asyncState);

        void BeginXyzA<T1, T2, T3, T4>(BeginMethodA<T1, T2, T3, T4> beginMethod, T1 arg1, T2 arg2, T3 arg3, T4 arg4, AsyncCallback callback, Object asyncState);

        void BeginXyzPa(BeginMethodPa beginMethod, ProgressCallback progress, AsyncCallback callback, Object asyncState);

        void BeginXyzPa<T1>(BeginMethodPa<T1> beginMethod, T1 arg1, ProgressCallback progress, AsyncCallback callback, Object asyncState);

        void BeginXyzPa<T1, T2>(BeginMethodPa<T1, T2> beginMethod, T1 arg1, T2 arg2, ProgressCallback progress, AsyncCallback callback, Object asyncState);

        void BeginXyzPa<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(BeginMethodPa<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> beginMethod, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8, T9 arg9, T10 arg10, ProgressCallback progress, AsyncCallback callback, Object asyncState);

        void BeginXyzPga<T1, T2>(BeginMethodPga<T1, T2> beginMethod, T1 arg1, ProgressCallback<T2> progress, AsyncCallback callback, Object asyncState);

        void BeginXyzPga<T1, T2, T3>(BeginMethodPga<T1, T2, T3> beginMethod, T1 arg1, T2 arg2, ProgressCallback<T3> progress, AsyncCallback callback, Object asyncState);

        void BeginXyzApa<T1>(BeginMethodApa<T1> beginMethod, T1 arg1, Cynorix.Communication.AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, Object asyncState);

        void BeginXyzPsa<T1>(BeginMethodPsa<T1> beginMethod, T1 arg1, ProgressCallback progress, Cynorix.Communication.SubscriptionCallback subscriptionCallback, AsyncCallback callback, Object asyncState);

        /// <summary>
        /// Takes the wrapped object's End method as a delegate; the generic form returns its
        /// result, as EndGetProcessData does with ProcessDataInfo.
        /// </summary>
        TResult EndXyz<TResult>(Func<IAsyncResult, TResult> endMethod);

        void EndXyz(Action<IAsyncResult> endMethod);

        void CancelXyz(Action<IAsyncResult> cancelMethod);

        /// <summary>
        /// The three Signal methods are the entry points for the wrapped object's completion and
        /// progress reports, one for untyped and one for typed progress.
        /// </summary>
        void SignalAsyncCallback();

        void SignalAsyncProgress(ProgressInfo progressInfo);

        void SignalAsyncProgress<T>(ProgressInfo<T> progressInfo);
    }
}
