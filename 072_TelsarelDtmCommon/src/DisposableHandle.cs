using System;
using System.Threading;

namespace Telsarel.Dtm.Common
{
    /// <summary>
    /// A handle that runs the given action once, when it is first disposed.
    /// </summary>
    public sealed class DisposableHandle : IDisposable
    {
        private Action _disposeAction;

        public DisposableHandle(Action disposeAction)
        {
            _disposeAction = disposeAction;
        }

        public void Dispose()
        {
            Interlocked.Exchange(ref _disposeAction, null)?.Invoke();
        }
    }
}
