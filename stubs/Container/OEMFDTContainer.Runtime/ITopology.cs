// Stands in for the container's ITopology: the parent/child placement of a project's DTMs.
namespace OEMFDTContainer.Runtime
{
    public interface ITopology
    {
        ITopologyNodeCollection RootNodes { get; }

        ITopologyNodeCollection AllNodes { get; }

        TopologyEvents Events { get; }

        IDTMTopologyNode AddDTM(string dtmId, string parentDtmId, string channelId, bool validate);

        void RemoveDTM(string dtmId, string parentDtmId, bool removeChildren);

        void MoveDTM(string dtmId, string fromParentId, string toParentId, string toChannelId, bool validate);

        bool ValidateFitDTM(TypeInfoProvider typeInfo, string parentDtmId);

        bool ValidateRemoveDTM(string dtmId, string parentDtmId);
    }
}
