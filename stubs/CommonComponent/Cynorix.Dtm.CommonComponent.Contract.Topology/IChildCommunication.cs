// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    /// <summary>The communication a parent DTM offers its children.</summary>
    public interface IChildCommunication
    {
    }
}
