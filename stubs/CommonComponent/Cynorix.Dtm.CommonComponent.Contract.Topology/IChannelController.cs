// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.IChannelController, the DTM component runtime's controller of a DTM's channels (only what the parts call).
namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    public interface IChannelController
    {
    }
}
