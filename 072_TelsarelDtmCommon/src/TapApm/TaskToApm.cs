/*
 * Adapts Task-based asynchronous operations to the Begin/End/Cancel pattern built on IAsyncResult,
 * AsyncCallback and caller state objects. A caller first invokes one of the public Begin
 * overloads. That overload starts the task-returning delegate immediately, optionally supplying
 * the token of a fresh CancellationTokenSource and an IProgress built from the progress callback,
 * then funnels into the core Begin(Task, ...). The core method returns either the task itself or a
 * TaskWrapperAsyncResult carrying the state and the token source, and arranges for the
 * AsyncCallback to run once the task finishes. The same IAsyncResult is later handed to Cancel,
 * which signals the stored token source, or to End, which blocks for the outcome and translates
 * cancellation into the Fdt exception type.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;

namespace Telsarel.Dtm.Common.TapApm
{
    public static class TaskToApm
    {
        #region Task -> APM event callback
        /// <summary>
        /// Core adapter that every public Begin overload ends in. cts is null when the operation
        /// takes no token, and state is the caller's APM state object that the result reports as
        /// AsyncState.
        /// </summary>
        public static IAsyncResult Begin(Task task, CancellationTokenSource cts, AsyncCallback callback, object state)
        {
            // An already finished task takes a synchronous path. The result reports
            // CompletedSynchronously as true and the callback runs on the calling thread before
            // Begin returns, so the callback cannot rely on the caller having stored the returned
            // IAsyncResult yet.
            if (task.IsCompleted)
            {
                var asyncResult = new TaskWrapperAsyncResult(task, state, true, cts);
                callback?.Invoke(asyncResult);
                // The source can be released at once because nothing is left to cancel; Cancel
                // rejects this result through its CompletedSynchronously check before it would
                // touch the source.
                cts?.Dispose();
                return asyncResult;
            }

            IAsyncResult result;

            // The task itself can serve as the IAsyncResult only when its AsyncState is the same
            // reference as the caller's state and no token source must travel along. Example: a
            // task from an async method has AsyncState null, so with asyncState null and no token
            // source the raw task is returned; with asyncState "x", or with a token source, it is
            // wrapped.
            if (task.AsyncState != state || cts != null)
            {
                // CompletedSynchronously is false here because the task was still running when
                // Begin checked it.
                result = new TaskWrapperAsyncResult(task, state, false, cts);
            }
            else
            {
                // A raw task returned here cannot be cancelled: Cancel throws
                // FdtInvalidReferenceException for anything that is not a TaskWrapperAsyncResult.
                result = task;
            }

            // Without a callback nothing is registered, so the caller learns of completion only
            // through IsCompleted, AsyncWaitHandle or a blocking End.
            if (callback != null)
            {
                InvokeCallbackWhenTaskCompletes(task, callback, result);
            }

            return result;
        }
        #endregion Task -> APM event callback

        #region APM event -> Task
        /// <summary>
        /// Requests cancellation of an operation whose Begin overload supplied a token source;
        /// whether the task actually stops depends on the delegate observing its token.
        /// </summary>
        public static void Cancel(IAsyncResult asyncResult)
        {
            // Finished operations cannot be cancelled. This check also keeps results from the
            // synchronous path of Begin, whose source is already disposed, away from the Cancel
            // call below.
            if (asyncResult.CompletedSynchronously || asyncResult.IsCompleted)
                throw new FdtCancelFailedException("Operation has already been completed.");

            // Only wrapped results carry a token source; a raw Task returned by Begin has none and
            // is rejected.
            var threadLocalAsyncResult = asyncResult as TaskWrapperAsyncResult;
            if (threadLocalAsyncResult == null)
                throw new FdtInvalidReferenceException();

            try
            {
                // CancellationTokenSource.Cancel runs the callbacks registered on the token
                // synchronously on this thread before returning.
                threadLocalAsyncResult.CancellationTokenSource.Cancel();
            }
            catch (ObjectDisposedException)
            {   // CancellationTokenSource probably already disposed because the task completed.
                // The completion continuation disposes the source, so a Cancel that races with
                // completion can find it disposed; that case is reported as a cancel failure
                // instead of an ObjectDisposedException.
                throw new FdtCancelFailedException("Operation has already been completed or canceled.");
            }
        }

        /// <summary>
        /// Finishes an operation that has no result value by blocking until the task completes and
        /// surfacing its failure.
        /// </summary>
        public static void End(IAsyncResult asyncResult)
        {
            Task task;

            // The core Begin returns either a wrapper or the task itself, so these two casts cover
            // every result it produces.
            var taskWrapper = asyncResult as TaskWrapperAsyncResult;
            if (taskWrapper != null)
            {
                task = taskWrapper.Task;
            }
            else
            {
                task = asyncResult as Task;
            }

            // Any other IAsyncResult implementation, or a null argument, ends here as an
            // ArgumentException.
            if (task == null)
            {
                throw new ArgumentException("Invalid argument.", nameof(asyncResult));
            }

            try
            {
                // GetAwaiter().GetResult() blocks until completion and rethrows the task's own
                // exception rather than an AggregateException, so callers see the original error
                // type.
                task.GetAwaiter().GetResult();
            }
            catch (OperationCanceledException)
            {
                // OperationCanceledException also matches TaskCanceledException, so a task
                // cancelled through its token surfaces as FdtOperationCancelledException.
                throw new FdtOperationCancelledException();
            }
        }

        /// <summary>
        /// Same as End, but also returns the value. The task must be a Task&lt;TResult&gt;, so
        /// ending with a different TResult than the Begin overload produced gives an
        /// ArgumentException. Example: a Task&lt;int&gt; passed to End&lt;string&gt; fails the as
        /// cast, task stays null and the argument is rejected.
        /// </summary>
        public static TResult End<TResult>(IAsyncResult asyncResult)
        {
            Task<TResult> task;
            var taskWrapper = asyncResult as TaskWrapperAsyncResult;
            if (taskWrapper != null)
            {
                // A wrapper around a non-generic Task also yields null here and is rejected below.
                task = taskWrapper.Task as Task<TResult>;
            }
            else
            {
                task = asyncResult as Task<TResult>;
            }

            if (task == null)
            {
                throw new ArgumentException("Invalid argument.", nameof(asyncResult));
            }

            try
            {
                // Blocks the calling thread when the task is still running, as for the non-generic
                // End.
                return task.GetAwaiter().GetResult();
            }
            catch (OperationCanceledException)
            {
                throw new FdtOperationCancelledException();
            }
        }

        /// <summary>
        /// IAsyncResult used when the caller's state differs from the task's AsyncState or a token
        /// source must travel with the operation. Completion status and wait handle are read from
        /// the task, while state and the synchronous-completion flag are fixed at construction.
        /// </summary>
        private sealed class TaskWrapperAsyncResult : IAsyncResult
        {
            /// <summary>
            /// Read by both End overloads to reach the underlying task.
            /// </summary>
            internal readonly Task Task;

            internal TaskWrapperAsyncResult(Task task, object state, bool completedSynchronously, CancellationTokenSource cts)
            {
                Task = task;
                AsyncState = state;
                CompletedSynchronously = completedSynchronously;
                CancellationTokenSource = cts;
            }

            public object AsyncState { get; }

            public bool CompletedSynchronously { get; }

            /// <summary>
            /// Reflects the live task, so it turns true once the task finishes even though the
            /// wrapper was created earlier.
            /// </summary>
            public bool IsCompleted => Task.IsCompleted;

            /// <summary>
            /// Task implements AsyncWaitHandle explicitly, hence the cast to IAsyncResult.
            /// </summary>
            public WaitHandle AsyncWaitHandle => ((IAsyncResult)Task).AsyncWaitHandle;

            /// <summary>
            /// Null when the operation was started by an overload that takes no CancellationToken.
            /// </summary>
            public CancellationTokenSource CancellationTokenSource { get; }
        }
        #endregion APM event -> Task

        #region Private helpers
        /// <summary>
        /// Runs the callback once the antecedent finishes, then releases the token source of a
        /// wrapped result.
        /// </summary>
        private static void InvokeCallbackWhenTaskCompletes(Task antecedent, AsyncCallback callback, IAsyncResult asyncResult)
        {
            // ConfigureAwait(false) keeps the continuation from being posted back to a captured
            // synchronization context, so the callback does not necessarily run on the thread that
            // called Begin.
            antecedent.ConfigureAwait(false)
                .GetAwaiter()
                .OnCompleted(delegate
                {
                    // The callback runs first and the source is disposed only afterwards, so the
                    // source stays valid for the whole time the callback is running.
                    callback(asyncResult);
                    // A raw Task result has no token source, so the null-conditional chain below
                    // then skips disposal.
                    var taskWrapper = asyncResult as TaskWrapperAsyncResult;
                    try
                    {
                        taskWrapper?.CancellationTokenSource?.Dispose();
                    }
                    catch (ObjectDisposedException)
                    { // Operation has already been completed or canceled --> Do nothing here!
                    }
                });
        }
        #endregion Private helpers

        #region Wrappers for Task-based asynchronous programming
        #region Begin - CancellationToken
        /// <summary>
        /// Each token-taking overload creates a new CancellationTokenSource per call, hands its
        /// token to the delegate and passes the source on, so Cancel can signal it later.
        /// </summary>
        public static IAsyncResult Begin<TResult>(Func<CancellationToken, Task<TResult>> asyncFunction, AsyncCallback asyncCallback, object asyncState)
        {
            var cts = new CancellationTokenSource();
            // The delegate is invoked here on the calling thread. An exception it throws directly,
            // rather than through its task, leaves Begin before any IAsyncResult exists.
            return Begin(asyncFunction(cts.Token), cts, asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TResult>(Func<TArg1, CancellationToken, Task<TResult>> asyncFunction, TArg1 arg1, AsyncCallback asyncCallback, object asyncState)
        {
            var cts = new CancellationTokenSource();
            return Begin(asyncFunction(arg1, cts.Token), cts, asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TResult>(Func<TArg1, IProgress<ProgressInfo>, CancellationToken, Task<TResult>> asyncFunction, TArg1 arg1, ProgressCallback progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            var cts = new CancellationTokenSource();
            // ToProgress wraps the progress callback together with asyncState into a
            // SimpleProgress, which the delegate receives as its IProgress.
            return Begin(asyncFunction(arg1, progressCallback.ToProgress(asyncState), cts.Token), cts, asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TProgress, TResult>(Func<TArg1, IProgress<ProgressInfo<TProgress>>, CancellationToken, Task<TResult>> asyncFunction, TArg1 arg1, ProgressCallback<TProgress> progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            var cts = new CancellationTokenSource();
            // Generic progress variant: the callback is wrapped as
            // IProgress<ProgressInfo<TProgress>>, so the delegate reports typed progress data.
            return Begin(asyncFunction(arg1, progressCallback.ToProgress(asyncState), cts.Token), cts, asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TResult>(Func<TArg1, TArg2, CancellationToken, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, AsyncCallback asyncCallback, object asyncState)
        {
            var cts = new CancellationTokenSource();
            return Begin(asyncFunction(arg1, arg2, cts.Token), cts, asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TResult>(Func<TArg1, TArg2, IProgress<ProgressInfo>, CancellationToken, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, ProgressCallback progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            var cts = new CancellationTokenSource();
            return Begin(asyncFunction(arg1, arg2, progressCallback.ToProgress(asyncState), cts.Token), cts, asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TProgress, TResult>(Func<TArg1, TArg2, IProgress<ProgressInfo<TProgress>>, CancellationToken, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, ProgressCallback<TProgress> progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            var cts = new CancellationTokenSource();
            return Begin(asyncFunction(arg1, arg2, progressCallback.ToProgress(asyncState), cts.Token), cts, asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3, TResult>(Func<TArg1, TArg2, TArg3, CancellationToken, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, TArg3 arg3, AsyncCallback asyncCallback, object asyncState)
        {
            var cts = new CancellationTokenSource();
            return Begin(asyncFunction(arg1, arg2, arg3, cts.Token), cts, asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3, TResult>(Func<TArg1, TArg2, TArg3, IProgress<ProgressInfo>, CancellationToken, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, TArg3 arg3, ProgressCallback progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            var cts = new CancellationTokenSource();
            return Begin(asyncFunction(arg1, arg2, arg3, progressCallback.ToProgress(asyncState), cts.Token), cts, asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3, TProgress, TResult>(Func<TArg1, TArg2, TArg3, IProgress<ProgressInfo<TProgress>>, CancellationToken, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, TArg3 arg3, ProgressCallback<TProgress> progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            var cts = new CancellationTokenSource();
            return Begin(asyncFunction(arg1, arg2, arg3, progressCallback.ToProgress(asyncState), cts.Token), cts, asyncCallback, asyncState);
        }
        #endregion Begin - CancellationToken

        #region Begin
        /// <summary>
        /// Overloads in this region pass no token source, so their results cannot be cancelled
        /// through Cancel and may be the raw task itself when asyncState matches the task's
        /// AsyncState.
        /// </summary>
        public static IAsyncResult Begin<TResult>(Func<Task<TResult>> asyncFunction, AsyncCallback asyncCallback, object asyncState)
        {
            // default(CancellationTokenSource) is null and selects the token-less handling in the
            // core Begin.
            return Begin(asyncFunction(), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TResult>(Func<IProgress<ProgressInfo>, Task<TResult>> asyncFunction, ProgressCallback progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncFunction(progressCallback.ToProgress(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TProgress, TResult>(Func<IProgress<ProgressInfo<TProgress>>, Task<TResult>> asyncFunction, ProgressCallback<TProgress> progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncFunction(progressCallback.ToProgress<TProgress>(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TResult>(Func<TArg1, TArg2, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncFunction(arg1, arg2), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TResult>(Func<TArg1, TArg2, IProgress<ProgressInfo>, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, ProgressCallback progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncFunction(arg1, arg2, progressCallback.ToProgress(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TProgress, TResult>(Func<TArg1, TArg2, IProgress<ProgressInfo<TProgress>>, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, ProgressCallback<TProgress> progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncFunction(arg1, arg2, progressCallback.ToProgress(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3, TResult>(Func<TArg1, TArg2, TArg3, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, TArg3 arg3, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncFunction(arg1, arg2, arg3), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3, TResult>(Func<TArg1, TArg2, TArg3, IProgress<ProgressInfo>, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, TArg3 arg3, ProgressCallback progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncFunction(arg1, arg2, arg3, progressCallback.ToProgress(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3, TProgress, TResult>(Func<TArg1, TArg2, TArg3, IProgress<ProgressInfo<TProgress>>, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, TArg3 arg3, ProgressCallback<TProgress> progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncFunction(arg1, arg2, arg3, progressCallback.ToProgress(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3, TArg4, TResult>(Func<TArg1, TArg2, TArg3, TArg4, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncFunction(arg1, arg2, arg3, arg4), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3, TArg4, TResult>(Func<TArg1, TArg2, TArg3, TArg4, IProgress<ProgressInfo>, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, ProgressCallback progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncFunction(arg1, arg2, arg3, arg4, progressCallback.ToProgress(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3, TArg4, TProgress, TResult>(Func<TArg1, TArg2, TArg3, TArg4, IProgress<ProgressInfo<TProgress>>, Task<TResult>> asyncFunction, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, ProgressCallback<TProgress> progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncFunction(arg1, arg2, arg3, arg4, progressCallback.ToProgress(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        /// <summary>
        /// Overloads returning a plain Task must be finished with the non-generic End, since
        /// End&lt;TResult&gt; rejects tasks that are not Task&lt;TResult&gt;.
        /// </summary>
        public static IAsyncResult Begin(Func<Task> asyncAction, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin(Func<IProgress<ProgressInfo>, Task> asyncAction, ProgressCallback progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(progressCallback.ToProgress(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TProgress>(Func<IProgress<ProgressInfo<TProgress>>, Task> asyncAction, ProgressCallback<TProgress> progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(progressCallback.ToProgress<TProgress>(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1>(Func<TArg1, Task> asyncAction, TArg1 arg1, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(arg1), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1>(Func<TArg1, IProgress<ProgressInfo>, Task> asyncAction, TArg1 arg1, ProgressCallback progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(arg1, progressCallback.ToProgress(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TProgress>(Func<TArg1, IProgress<ProgressInfo<TProgress>>, Task> asyncAction, TArg1 arg1, ProgressCallback<TProgress> progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(arg1, progressCallback.ToProgress<TProgress>(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2>(Func<TArg1, TArg2, Task> asyncAction, TArg1 arg1, TArg2 arg2, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(arg1, arg2), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2>(Func<TArg1, TArg2, IProgress<ProgressInfo>, Task> asyncAction, TArg1 arg1, TArg2 arg2, ProgressCallback progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(arg1, arg2, progressCallback.ToProgress(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TProgress>(Func<TArg1, TArg2, IProgress<ProgressInfo<TProgress>>, Task> asyncAction, TArg1 arg1, TArg2 arg2, ProgressCallback<TProgress> progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(arg1, arg2, progressCallback.ToProgress<TProgress>(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3>(Func<TArg1, TArg2, TArg3, Task> asyncAction, TArg1 arg1, TArg2 arg2, TArg3 arg3, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(arg1, arg2, arg3), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3>(Func<TArg1, TArg2, TArg3, IProgress<ProgressInfo>, Task> asyncAction, TArg1 arg1, TArg2 arg2, TArg3 arg3, ProgressCallback progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(arg1, arg2, arg3, progressCallback.ToProgress(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3, TProgress>(Func<TArg1, TArg2, TArg3, IProgress<ProgressInfo<TProgress>>, Task> asyncAction, TArg1 arg1, TArg2 arg2, TArg3 arg3, ProgressCallback<TProgress> progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(arg1, arg2, arg3, progressCallback.ToProgress<TProgress>(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3, TArg4>(Func<TArg1, TArg2, TArg3, TArg4, Task> asyncAction, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(arg1, arg2, arg3, arg4), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3, TArg4>(Func<TArg1, TArg2, TArg3, TArg4, IProgress<ProgressInfo>, Task> asyncAction, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, ProgressCallback progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(arg1, arg2, arg3, arg4, progressCallback.ToProgress(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TArg1, TArg2, TArg3, TArg4, TProgress>(Func<TArg1, TArg2, TArg3, TArg4, IProgress<ProgressInfo<TProgress>>, Task> asyncAction, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, ProgressCallback<TProgress> progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            return Begin(asyncAction(arg1, arg2, arg3, arg4, progressCallback.ToProgress<TProgress>(asyncState)), default(CancellationTokenSource), asyncCallback, asyncState);
        }
        #endregion Begin

        #region Begin - CancellationToken & without return value)
        /// <summary>
        /// Token-taking variants without a return value; like the earlier token overloads, they
        /// always produce a wrapper that Cancel accepts.
        /// </summary>
        public static IAsyncResult Begin(Func<CancellationToken, Task> asyncAction, AsyncCallback asyncCallback, object asyncState)
        {
            var cts = new CancellationTokenSource();
            return Begin(asyncAction(cts.Token), cts, asyncCallback, asyncState);
        }

        public static IAsyncResult Begin(Func<IProgress<ProgressInfo>, CancellationToken, Task> asyncAction, ProgressCallback progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            var cts = new CancellationTokenSource();
            return Begin(asyncAction(progressCallback.ToProgress(asyncState), cts.Token), cts, asyncCallback, asyncState);
        }

        public static IAsyncResult Begin<TProgress>(Func<IProgress<ProgressInfo<TProgress>>, CancellationToken, Task> asyncAction, ProgressCallback<TProgress> progressCallback, AsyncCallback asyncCallback, object asyncState)
        {
            var cts = new CancellationTokenSource();
            return Begin(asyncAction(progressCallback.ToProgress<TProgress>(asyncState), cts.Token), cts, asyncCallback, asyncState);
        }
        #endregion Begin - CancellationToken & without return value)

        #region ToProgress
        /// <summary>
        /// Builds one SimpleProgress per Begin call from the typed progress callback and the APM
        /// state.
        /// </summary>
        private static IProgress<ProgressInfo<TProgress>> ToProgress<TProgress>(this ProgressCallback<TProgress> progressCallback, object asyncState)
        {
            return new SimpleProgress<TProgress>(progressCallback, asyncState);
        }

        /// <summary>
        /// Non-generic counterpart that yields IProgress&lt;ProgressInfo&gt; for the untyped
        /// ProgressCallback.
        /// </summary>
        private static IProgress<ProgressInfo> ToProgress(this ProgressCallback progressCallback, object asyncState)
        {
            return new SimpleProgress(progressCallback, asyncState);
        }
        #endregion
        #endregion Wrappers for Task-based asynchronous programming
    }
}
