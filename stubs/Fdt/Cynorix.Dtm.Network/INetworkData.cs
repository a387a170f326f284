// Stand-in for the FDT 2 standard's Cynorix.Dtm.Network.INetworkData interface.
namespace Cynorix.Dtm.Network
{
    public interface INetworkData
    {
    }
}
