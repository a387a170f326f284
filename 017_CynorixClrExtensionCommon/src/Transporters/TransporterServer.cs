using System;

namespace Cynorix.ClrExtension.Common.Transporters
{
  /// <summary>
  /// Server end of the transport, opened by the surrogate process under the id its client gave it.
  /// </summary>
  internal abstract class TransporterServer : TransporterBase
  {
    private ITransportServerChannel _channel;

    /// <summary>Raised when the client closed the connection.</summary>
    public event Action ClientDisconnected;

    public void Start(string serverId)
    {
      _channel = ChannelProvider.CreateServerChannel();
      _channel.ClientDisconnected += OnClientDisconnected;
      Attach(_channel);
      _channel.Start(serverId);
    }

    public void Shutdown()
    {
      if (_channel != null)
      {
        Detach();
        _channel.Shutdown();
      }
    }

    public override void Dispose()
    {
      if (_channel != null)
      {
        Detach();
        _channel.Dispose();
        _channel = null;
      }
    }

    private void OnClientDisconnected()
    {
      FailPendingRequests();
      ClientDisconnected?.Invoke();
    }
  }
}
