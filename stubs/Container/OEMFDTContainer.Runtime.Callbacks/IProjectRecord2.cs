// Stand-in for the container's project record: project data, its DTMs and its topology.
namespace OEMFDTContainer.Runtime.Callbacks
{
    public interface IProjectRecord2 : IDBRecord2, System.IDisposable
    {
        string ProjectName { get; }
        string ProjectID { get; }
        DataAccessModeEnum AccessMode { get; }
        UserInformation User { get; }
        string BulkDataRootPath { get; }
        IDTMTable2 DTMTable { get; }
        ITopologyTable2 TopologyTable { get; }

        void SaveEngineeringData(byte[] projectData);
        byte[] LoadEngineeringData();
        void SaveCustomAttributes(string xmlCustomAttributes);
        string LoadCustomAttributes();
    }
}
