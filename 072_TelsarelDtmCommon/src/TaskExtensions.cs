using System;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Dtm.CommonComponent.Contract;

namespace Telsarel.Dtm.Common
{
    /// <summary>
    /// Helpers for tasks that run on without being awaited, for awaiting wait handles, and for running work
    /// under a semaphore.
    /// </summary>
    public static class TaskExtensions
    {
        /// <summary>
        /// Lets the task run on unobserved; a fault is logged (when a logger is given) instead of
        /// being lost.
        /// </summary>
        public static void FireAndForget(this Task task, IDtmLogger logger = null)
        {
            task.ContinueWith(
                faulted => logger?.LogError(typeof(TaskExtensions), faulted.Exception, "A background operation failed."),
                CancellationToken.None,
                TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously,
                TaskScheduler.Default);
        }

        /// <summary>
        /// Completes when the wait handle is signalled, without blocking a thread.
        /// </summary>
        public static Task WaitOneAsync(this WaitHandle waitHandle)
        {
            var completion = new TaskCompletionSource<bool>();
            RegisteredWaitHandle registration = null;
            registration = ThreadPool.RegisterWaitForSingleObject(
                waitHandle,
                (state, timedOut) =>
                {
                    registration?.Unregister(null);
                    completion.TrySetResult(true);
                },
                null,
                Timeout.Infinite,
                true);
            return completion.Task;
        }

        /// <summary>
        /// Runs the action while holding the semaphore.
        /// </summary>
        public static async Task ExecuteWithSemaphoreAsync(this SemaphoreSlim semaphore, Action action)
        {
            await semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                action();
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// Runs the asynchronous function while holding the semaphore, until its task completes.
        /// </summary>
        public static async Task ExecuteWithSemaphoreAsync(this SemaphoreSlim semaphore, Func<Task> function)
        {
            await semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                await function().ConfigureAwait(false);
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// Runs the asynchronous function while holding the semaphore and returns its result.
        /// </summary>
        public static async Task<T> ExecuteWithSemaphoreAsync<T>(this SemaphoreSlim semaphore, Func<Task<T>> function)
        {
            await semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                return await function().ConfigureAwait(false);
            }
            finally
            {
                semaphore.Release();
            }
        }
    }
}
