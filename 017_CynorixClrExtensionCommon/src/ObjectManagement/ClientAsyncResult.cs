using System;
using System.Threading;

namespace Cynorix.ClrExtension.Common.ObjectManagement
{
  /// <summary>
  /// The IAsyncResult a proxy returns from a Begin method. The other side reports completion and progress
  /// by its id (see <see cref="AsyncCallbackInterceptor"/>); End and Cancel send the id back.
  /// </summary>
  internal class ClientAsyncResult : IAsyncResult
  {
    private readonly ManualResetEvent _completed = new ManualResetEvent(false);
    private readonly AsyncCallback _callback;

    public ClientAsyncResult(Guid id, AsyncCallback callback, Delegate progress, object asyncState)
    {
      Id = id;
      _callback = callback;
      Progress = progress;
      AsyncState = asyncState;
    }

    public Guid Id { get; private set; }

    public Delegate Progress { get; private set; }

    public object AsyncState { get; private set; }

    public WaitHandle AsyncWaitHandle
    {
      get { return _completed; }
    }

    public bool CompletedSynchronously
    {
      get { return false; }
    }

    public bool IsCompleted { get; private set; }

    public void Complete()
    {
      IsCompleted = true;
      _completed.Set();
      if (_callback != null)
      {
        _callback(this);
      }
    }
  }
}
