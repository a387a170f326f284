// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    /// <summary>A parent DTM's checks and reactions when children are added, removed or moved.</summary>
    public interface IChildSubTopology
    {
    }
}
