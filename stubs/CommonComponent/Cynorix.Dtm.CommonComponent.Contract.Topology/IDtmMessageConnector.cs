// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.IDtmMessageConnector, an interface of the DTM component runtime (only what the parts call).
namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    public interface IDtmMessageConnector
    {
    }
}
