using System;
using System.Windows.Threading;

namespace Cynorix.ClrExtension.Common.HostProcess.App
{
    /// <summary>
    /// Runs work on the main GUI thread of the surrogate process (the thread that created DTM user
    /// interfaces must also run their calls) and waits for the result.
    /// </summary>
    internal static class SynchronizationContext
    {
        private static Dispatcher _mainThreadDispatcher;

        /// <summary>Makes the dispatcher of the calling thread the main GUI thread.</summary>
        public static void Initialize()
        {
            _mainThreadDispatcher = Dispatcher.CurrentDispatcher;
        }

        public static TResult Send<TResult>(Func<TResult> function)
        {
            Dispatcher dispatcher = _mainThreadDispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                return function();
            }

            return dispatcher.Invoke(function);
        }

        public static TResult Send<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> function, T1 arg1, T2 arg2, T3 arg3)
        {
            return Send(() => function(arg1, arg2, arg3));
        }
    }
}
