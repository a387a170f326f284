// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    /// <summary>Takes the DTM-specific messages of other DTMs.</summary>
    public interface IDtmMessageConnector
    {
    }
}
