// Stands in for the container's IFrameProject: an open project with its DTM list and topology.
namespace OEMFDTContainer.Runtime
{
    public interface IFrameProject
    {
        IDTMList DTMs { get; }

        ITopology Topology { get; }

        ICustomAttributes CustomAttributes { get; }

        DataAccessModeEnum DataAccessMode { get; }

        FrameProjectEvents Events { get; }

        void SaveProject(bool saveAll);

        void DisposeRequest(bool force);
    }
}
