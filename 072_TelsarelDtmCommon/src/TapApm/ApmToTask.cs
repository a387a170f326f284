/*
 * Each FromApm overload captures its arguments and, where given, a progress adapter, so the begin
 * delegate needs only the completion callback and state. It then passes that delegate and the end
 * delegate to Run. Run starts the operation and completes a task from inside the completion
 * callback. Only the overloads that take a cancel delegate and a token link the token to that
 * cancel delegate. ToFunc widens void end delegates, so one Run serves both the result and the
 * no-result cases.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;

namespace Telsarel.Dtm.Common.TapApm
{
    /// <summary>
    /// Turns the frame's and the runtime's begin/end (APM) operations into tasks, the counterpart of
    /// <see cref="TaskToApm"/>. Progress is handed on to an <see cref="IProgress{T}"/>, and a
    /// cancellation token calls the operation's cancel method.
    /// </summary>
    public static class ApmToTask
    {
        public static Task<TResult> FromApm<TArg1, TResult>(Func<TArg1, AsyncCallback, object, IAsyncResult> begin, Func<IAsyncResult, TResult> end, TArg1 arg1)
        {
            // Overloads without a cancel delegate pass null and CancellationToken.None, so Run
            // registers nothing and the task ends only when the operation completes.
            return Run((callback, state) => begin(arg1, callback, state), end, null, CancellationToken.None);
        }

        public static Task FromApm<TArg1>(Func<TArg1, AsyncCallback, object, IAsyncResult> begin, Action<IAsyncResult> end, TArg1 arg1)
        {
            // ToFunc lets a void end method run through Run; the resulting Task<object> is
            // returned as a plain Task.
            return Run((callback, state) => begin(arg1, callback, state), ToFunc(end), null, CancellationToken.None);
        }

        public static Task FromApm<TArg1, TArg2>(Func<TArg1, TArg2, AsyncCallback, object, IAsyncResult> begin, Action<IAsyncResult> end, TArg1 arg1, TArg2 arg2)
        {
            return Run((callback, state) => begin(arg1, arg2, callback, state), ToFunc(end), null, CancellationToken.None);
        }

        public static Task<TResult> FromApm<TArg1, TArg2, TArg3, TResult>(Func<TArg1, TArg2, TArg3, AsyncCallback, object, IAsyncResult> begin, Func<IAsyncResult, TResult> end, TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            return Run((callback, state) => begin(arg1, arg2, arg3, callback, state), end, null, CancellationToken.None);
        }

        public static Task FromApm<TArg1, TArg2, TArg3, TArg4>(Func<TArg1, TArg2, TArg3, TArg4, AsyncCallback, object, IAsyncResult> begin, Action<IAsyncResult> end, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4)
        {
            return Run((callback, state) => begin(arg1, arg2, arg3, arg4, callback, state), ToFunc(end), null, CancellationToken.None);
        }

        public static Task<TResult> FromApm<TArg1, TResult>(Func<TArg1, ProgressCallback, AsyncCallback, object, IAsyncResult> begin, Func<IAsyncResult, TResult> end, TArg1 arg1, IProgress<ProgressInfo> progress)
        {
            return Run((callback, state) => begin(arg1, ToCallback(progress), callback, state), end, null, CancellationToken.None);
        }

        public static Task<TResult> FromApm<TArg1, TArg2, TResult>(Func<TArg1, TArg2, ProgressCallback, AsyncCallback, object, IAsyncResult> begin, Action<IAsyncResult> cancel, Func<IAsyncResult, TResult> end, TArg1 arg1, TArg2 arg2, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            return Run((callback, state) => begin(arg1, arg2, ToCallback(progress), callback, state), end, cancel, cancellationToken);
        }

        public static Task<TResult> FromApm<TArg1, TProgress, TResult>(Func<TArg1, ProgressCallback<TProgress>, AsyncCallback, object, IAsyncResult> begin, Action<IAsyncResult> cancel, Func<IAsyncResult, TResult> end, TArg1 arg1, IProgress<ProgressInfo<TProgress>> progress, CancellationToken cancellationToken)
        {
            return Run((callback, state) => begin(arg1, ToCallback(progress), callback, state), end, cancel, cancellationToken);
        }

        public static Task<TResult> FromApm<TArg1, TArg2, TProgress, TResult>(Func<TArg1, TArg2, ProgressCallback<TProgress>, AsyncCallback, object, IAsyncResult> begin, Action<IAsyncResult> cancel, Func<IAsyncResult, TResult> end, TArg1 arg1, TArg2 arg2, IProgress<ProgressInfo<TProgress>> progress, CancellationToken cancellationToken)
        {
            return Run((callback, state) => begin(arg1, arg2, ToCallback(progress), callback, state), end, cancel, cancellationToken);
        }

        private static Task<TResult> Run<TResult>(Func<AsyncCallback, object, IAsyncResult> begin, Func<IAsyncResult, TResult> end, Action<IAsyncResult> cancel, CancellationToken cancellationToken)
        {
            var completion = new TaskCompletionSource<TResult>();
            // The async state given to begin is null because the completion callback captures the
            // completion source directly rather than reading it back from the state.
            IAsyncResult asyncResult = begin(ar =>
            {
                try
                {
                    // Calling end inside the callback turns the operation's outcome into the
                    // task's. A returned value completes the task, OperationCanceledException
                    // cancels it, and any other exception faults it.
                    completion.TrySetResult(end(ar));
                }
                catch (OperationCanceledException)
                {
                    completion.TrySetCanceled();
                }
                catch (Exception e)
                {
                    completion.TrySetException(e);
                }
            }, null);

            // The IsCompleted check skips registration when the callback already ran synchronously
            // inside begin. Otherwise a cancellation request is forwarded to cancel with the
            // IAsyncResult that begin returned. Cancelling does not end the task by itself; the
            // task ends when end reports the outcome.
            if (cancel != null && cancellationToken.CanBeCanceled && !completion.Task.IsCompleted)
            {
                // If the token is already cancelled, Register runs this callback at once on the
                // current thread.
                var registration = cancellationToken.Register(() =>
                {
                    try
                    {
                        cancel(asyncResult);
                    }
                    catch (Exception)
                    {
                        // The operation finished before it could be cancelled: its result stands.
                    }
                });
                // The registration is released as soon as the task completes in any way. A later
                // cancellation of a long-lived token therefore no longer reaches cancel.
                completion.Task.ContinueWith(_ => registration.Dispose(), TaskContinuationOptions.ExecuteSynchronously);
            }

            return completion.Task;
        }

        private static Func<IAsyncResult, object> ToFunc(Action<IAsyncResult> end)
        {
            return asyncResult =>
            {
                end(asyncResult);
                return null;
            };
        }

        private static ProgressCallback ToCallback(IProgress<ProgressInfo> progress)
        {
            // A null IProgress yields a null callback. Otherwise each report is forwarded, and the
            // callback's state argument is ignored.
            return progress == null ? (ProgressCallback)null : (info, state) => progress.Report(info);
        }

        private static ProgressCallback<TProgress> ToCallback<TProgress>(IProgress<ProgressInfo<TProgress>> progress)
        {
            return progress == null ? (ProgressCallback<TProgress>)null : (info, state) => progress.Report(info);
        }
    }
}
