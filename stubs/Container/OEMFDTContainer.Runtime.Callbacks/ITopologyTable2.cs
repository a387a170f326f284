// Stand-in for the container's topology table of a project record.
namespace OEMFDTContainer.Runtime.Callbacks
{
    public interface ITopologyTable2
    {
        ITopologyRecord2 this[string nodeId] { get; }
        ITopologyRecord2 this[int index] { get; }

        ITopologyRecord2 Add(string nodeId);
        void Remove(string nodeId);
        int Count();
        bool DoesNodeIdExist(string nodeId);
    }
}
