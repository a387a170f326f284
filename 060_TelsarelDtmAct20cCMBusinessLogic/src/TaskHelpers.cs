using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Communication;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    /// <summary>
    /// Runs work under a semaphore, sends one request over a device connection without a
    /// cancellation token, and joins texts.
    /// </summary>
    internal static class TaskHelpers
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

        public static Task<TResponse> CommunicationRequestAsync<TRequest, TResponse>(this IDeviceConnection<TRequest, TResponse> deviceConnection, TRequest request)
            where TRequest : TransactionRequest where TResponse : TransactionResponse
        {
            return deviceConnection.CommunicationRequestAsync(request, CancellationToken.None);
        }
    
        public static string JoinStrings(this IEnumerable<string> texts, string separator)
        {
            return string.Join(separator, texts);
        }

        public static string JoinStrings<T>(this IEnumerable<T> items, string separator, Func<T, string> converter)
        {
            return string.Join(separator, items.Select(converter));
        }
    }
}
