namespace Cynorix.ClrExtension.Common.Transporters
{
  /// <summary>
  /// Client end of the transport: connects to the server channel that the surrogate process opened under
  /// the given id.
  /// </summary>
  internal abstract class TransporterClient : TransporterBase
  {
    private readonly string _serverId;
    private ITransportClientChannel _channel;

    protected TransporterClient(string serverId)
    {
      _serverId = serverId;
    }

    public void Connect()
    {
      _channel = ChannelProvider.CreateClientChannel();
      _channel.Connect(_serverId);
      Attach(_channel);
    }

    public void Disconnect()
    {
      if (_channel != null)
      {
        Detach();
        _channel.Disconnect();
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
  }
}
