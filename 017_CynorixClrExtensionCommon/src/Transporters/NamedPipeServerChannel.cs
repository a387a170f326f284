/*
 * Opens a single-instance pipe under the prefix plus a server id and waits for the client
 * asynchronously. Stream returns the pipe only once a client is connected, so the base class sees
 * null until then. When the base reports the channel closed, ClientDisconnected is raised.
 */
using System;
using System.IO;
using System.IO.Pipes;

namespace Cynorix.ClrExtension.Common.Transporters
{
  /// <summary>
  /// Server end on a named pipe: waits for its single client in the background.
  /// </summary>
  internal sealed class NamedPipeServerChannel : PipeTransportChannel, ITransportServerChannel
  {
    private NamedPipeServerStream _pipe;
    private volatile bool _connected;

    public event Action ClientDisconnected;

    protected override Stream Stream
    {
      get { return _connected ? _pipe : null; }
    }

    public string Start()
    {
      // The "D" format gives the hyphenated 36-character form; it is returned so that the caller
      // can hand it to the client.
      string serverId = Guid.NewGuid().ToString("D");
      Start(serverId);
      return serverId;
    }

    public void Start(string presetServerId)
    {
      // The limit of one instance means a second server under the same name cannot open.
      _pipe = new NamedPipeServerStream(PipeNamePrefix + presetServerId, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
      _pipe.BeginWaitForConnection(OnConnected, _pipe);
    }

    public void Shutdown()
    {
      Dispose();
    }

    public override void Dispose()
    {
      // Cleared before disposal, so Stream returns null from here on.
      _connected = false;
      if (_pipe != null)
      {
        _pipe.Dispose();
        _pipe = null;
      }
    }

    protected override void OnClosed()
    {
      base.OnClosed();
      ClientDisconnected?.Invoke();
    }

    private void OnConnected(IAsyncResult asyncResult)
    {
      // Disposing the pipe during the wait ends it with ObjectDisposedException; that case and
      // IOException leave without marking the channel connected or starting the listener.
      try
      {
        ((NamedPipeServerStream)asyncResult.AsyncState).EndWaitForConnection(asyncResult);
      }
      catch (ObjectDisposedException)
      {
        return;
      }
      catch (IOException)
      {
        return;
      }

      _connected = true;
      StartListenerThread();
    }
  }
}
