// Stands in for the container's IDTMTopologyNode: a topology node holding a DTM, placed on a parent's channel.
namespace OEMFDTContainer.Runtime
{
    public interface IDTMTopologyNode : ITopologyNode
    {
        string GetCommChannelID(string parentDtmId);
    }
}
