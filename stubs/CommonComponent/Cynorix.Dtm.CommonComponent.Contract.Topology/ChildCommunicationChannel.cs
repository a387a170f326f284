// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.ChildCommunicationChannel, a class of the DTM component runtime (only what the parts call).
namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    public class ChildCommunicationChannel
    {
    }
}
