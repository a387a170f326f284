// Stand-in for the container's topology record: one node of the project's network.
namespace OEMFDTContainer.Runtime.Callbacks
{
    public interface ITopologyRecord2 : IDBRecord2
    {
        string NodeID { get; }

        void SaveEngineeringData(byte[] engineeringData);
        byte[] LoadEngineeringData();
        void SaveCustomAttributes(string customAttributesData);
        string LoadCustomAttributes();
    }
}
