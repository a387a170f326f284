// Stands in for the container's ITopologyNode: a node of the project topology.
namespace OEMFDTContainer.Runtime
{
    public interface ITopologyNode
    {
        string NodeID { get; }

        ITopologyNodeCollection ChildNodes { get; }

        ITopologyNodeCollection ParentNodes { get; }
    }
}
