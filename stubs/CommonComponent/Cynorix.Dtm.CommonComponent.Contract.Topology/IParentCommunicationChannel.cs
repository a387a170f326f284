// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.IParentCommunicationChannel, an interface of the DTM component runtime (only what the parts call).
namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    public interface IParentCommunicationChannel
    {
        IParentCommunication Communication { get; }
    }
}
