/*
 * Declares a factory with an Initialize method and methods that create server and client transport
 * channels.
 */
namespace Cynorix.ClrExtension.Common.Transporters
{
    internal interface ITransportChannelProvider
    {
        void Initialize();

        ITransportServerChannel CreateServerChannel();

        ITransportClientChannel CreateClientChannel();
    }
}
