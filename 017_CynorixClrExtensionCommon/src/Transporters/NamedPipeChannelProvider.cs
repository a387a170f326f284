namespace Cynorix.ClrExtension.Common.Transporters
{
  /// <summary>
  /// Creates the named-pipe channels between the surrogate client and the surrogate process.
  /// </summary>
  internal sealed class NamedPipeChannelProvider : ITransportChannelProvider
  {
    public void Initialize()
    {
    }

    public ITransportServerChannel CreateServerChannel()
    {
      return new NamedPipeServerChannel();
    }

    public ITransportClientChannel CreateClientChannel()
    {
      return new NamedPipeClientChannel();
    }
  }
}
