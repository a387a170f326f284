using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    /// <summary>
    /// Runs work under a semaphore, and joins strings.
    /// </summary>
    internal static class ExtensionMethods
    {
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

        public static string JoinStrings(this IEnumerable<string> values, string separator)
        {
            return string.Join(separator, values);
        }
    }
}
