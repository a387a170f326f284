// Stands in for the container's IEnvironment: what the frame environment offers a project view.
namespace OEMFDTContainer.Runtime
{
    public interface IEnvironment
    {
        IEnvironmentGui EnvironmentGui { get; }

        IEnvironmentCommChannels EnvironmentCommChannels { get; }

        IDBAdapter2 Database { get; }
    }
}
