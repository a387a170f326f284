/*
 * Opens the client end of the pipe on the local machine, named by the shared prefix plus the
 * server id, then starts the base class's listener thread.
 */
using System.IO;
using System.IO.Pipes;

namespace Cynorix.ClrExtension.Common.Transporters
{
  /// <summary>
  /// Client end on a named pipe.
  /// </summary>
  internal sealed class NamedPipeClientChannel : PipeTransportChannel, ITransportClientChannel
  {
    private const int ConnectTimeoutMilliseconds = 30000;

    private NamedPipeClientStream _pipe;

    protected override Stream Stream
    {
      get { return _pipe; }
    }

    public void Connect(string serverId)
    {
      var pipe = new NamedPipeClientStream(".", PipeNamePrefix + serverId, PipeDirection.InOut, PipeOptions.Asynchronous);
      // Blocks for up to 30 seconds and throws if the server has not opened the pipe by then;
      // _pipe is assigned only after this succeeds.
      pipe.Connect(ConnectTimeoutMilliseconds);
      _pipe = pipe;
      StartListenerThread();
    }

    public void Disconnect()
    {
      Dispose();
    }

    public override void Dispose()
    {
      // A second Dispose or Disconnect does nothing.
      if (_pipe != null)
      {
        _pipe.Dispose();
        _pipe = null;
      }
    }
  }
}
